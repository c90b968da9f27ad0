/*
 * A head-sheep variant whose flock members are People1010Entity instances made by their shared
 * Context. It registers the idle, player, AI and removal states and starts in NoneState. Each
 * assimilation spawns a member and raises FlockNum. StopHeadSheepActorEntity idles the head and
 * disables every entity the context returns. DestoryAllSheepActorEntity destroys them all and
 * clears the head's flags and count.
 */
using UnityEngine;

public class SkinPeople2010Entity : HeadSheepActorEntity
{

    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        this.InternalEntityMachine.AddState<NoneState>();
        this.InternalEntityMachine.AddState<AutoMoveAndTurnByJoyState>();
        this.InternalEntityMachine.AddState<AiMoveState>();
        this.InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<NoneState>();
    }

    public override FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo)
    {
        FlockSheepActorEntity flockSheepActorEntity = Context<People1010Entity, DataBase.PlayerCharacterDefine, People1010Context>.Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);

        flockSheepActorEntity.HeadSheepActorEntity = this;

        // The TrInfo goes back to the shared pool once its position and rotation have been used,
        // so callers must not keep using it afterwards.
        SheepActorEntity.TrInfoObjPool.Push(trInfo);

        FlockNum++;

        // The camera zoom message, carrying the new FlockNum, is sent only while this head is
        // under player joystick control.
        if (InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum);//镜头随羊群增加变拉远
        }

        return flockSheepActorEntity;
    }

    public override void OnCreateDataInitialize()
    {
        this.SheepType = SheepType.HeadSheep;
        this.tag = "HeadSheep";

        this.FlockResId = 2010;
    }

    public override void StopHeadSheepActorEntity()
    {
        // The head is idled first, and then every flock entity from the People1010 context is
        // disabled.
        this.InternalEntityMachine.ChangeState<NoneState>();

        var skinPeople2010s = Context<People1010Entity, DataBase.PlayerCharacterDefine, People1010Context>.Instance.GetEntities();

        for (int i = 0; i < skinPeople2010s.Length; i++)
        {
            skinPeople2010s[i].IsEnable = false;
        }

    }
    public override void DestoryAllSheepActorEntity()
    {
        // The flock is destroyed before the state change. Clearing the flags and setting FlockNum
        // to 0 leaves the head with no flock.
        Context<People1010Entity, DataBase.PlayerCharacterDefine, People1010Context>.Instance.DestroyAllEntities();
        this.InternalEntityMachine.ChangeState<NoneState>();

        IsUse = false;
        IsDie = false;
        IsRecycling = false;
        FlockNum = 0;
    }

}
