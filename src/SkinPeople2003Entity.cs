/*
 * Lead sheep whose followers are People1003Entity, created through People1003Context. Each spawn
 * raises FlockNum and, when the lead is joystick-driven, sends the count for camera zoom. Stopping
 * sets NoneState and disables all People1003 entities. Destroy-all empties the context and resets
 * IsUse, IsDie, IsRecycling and FlockNum.
 */
using DataBase;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// <summary>
/// 可操作羊控制实体
/// </summary>
public class SkinPeople2003Entity :HeadSheepActorEntity
{
    /// <inheritdoc />
    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<AutoMoveAndTurnByJoyState>();
        InternalEntityMachine.AddState<AiMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<NoneState>();
    }

    /// <inheritdoc />
    public override FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo)
    {
        // trInfo is consumed here: its transform is read, then it is pushed back to the shared
        // pool. The caller must not reuse it.
        var entity=Context<People1003Entity,PlayerCharacterDefine,People1003Context>.Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);
        entity.HeadSheepActorEntity=this;
        TrInfoObjPool.Push(trInfo);
        FlockNum++;
       
        if (InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            // Example: FlockNum 5 becomes 6 and 6 is sent. In AiMoveState or NoneState the count
            // rises silently.
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum,0);
        }
        return entity;
    }

    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.HeadSheep;
        tag = "HeadSheep";
        //这个数据设置过层级不在有用
        FlockResId =2003;
        
    }

    /// <inheritdoc />
    public override void StopHeadSheepActorEntity()
    {
        InternalEntityMachine.ChangeState<NoneState>();
        var arr=Context<People1003Entity,PlayerCharacterDefine,People1003Context>.Instance.GetEntities();

        // This applies to all entities held by People1003Context, regardless of which lead they
        // follow.
        foreach (var item in arr)
        {
            item.IsEnable =false;
        }
    }

    public override void DestoryAllSheepActorEntity()
    {
        Context<People1003Entity,PlayerCharacterDefine,People1003Context>.Instance.DestroyAllEntities();
        InternalEntityMachine.ChangeState<NoneState>();
        IsUse = false;
        IsDie = false;
        IsRecycling = false;
        FlockNum = 0;
    }
}
