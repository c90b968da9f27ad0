
/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1000Entity : SheepActorEntity
{
    /// <inheritdoc />
    public override void AddActorEntityStates()
    {
        // Registers the same init, none and destroy states as a follower, but uses
        // FindTargetPointAndMoveState in place of lead-following. The machine still starts in
        // PeopleInitDataState.
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FindTargetPointAndMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }

    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Base OnCreateDataInitialize is not called, so these three assignments are the whole
        // setup for this type.
        SheepType = SheepType.FreeSheep;
        tag = "FreeSheep";
        FlockResId = 1000;
    }

    /// <inheritdoc />
    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        IsRecycling = false;
        //随机移动状态
        InternalEntityMachine.ChangeState<FindTargetPointAndMoveState>();
    }

    /// <inheritdoc />
    public override void OnActorRelease()
    {
        base.OnActorRelease();
        // Parking the machine in NoneState stops the wandering state while the sheep sits in the
        // pool. The next acquire switches it back.
        InternalEntityMachine.ChangeState<NoneState>();
    }
}
