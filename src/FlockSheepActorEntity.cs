/*
 * Base for follower sheep. It registers the follower states and starts in PeopleInitDataState. On
 * acquire it switches to FollowHeadSheepNavMeshState and is marked enabled and not recycling.
 */
using UnityEngine;

public class FlockSheepActorEntity : SheepActorEntity
{
    /// <inheritdoc />
    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FollowHeadSheepNavMeshState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }

    /// <inheritdoc />
    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        InternalEntityMachine.ChangeState<FollowHeadSheepNavMeshState>();
        IsRecycling = false;
        IsEnable = true;
    }

    /// <inheritdoc />
    public override void OnActorRelease()
    {
        base.OnActorRelease();
        // Release clears only IsEnable. IsRecycling stays as it was until the next acquire sets it
        // false.
        IsEnable = false;
    }
}
