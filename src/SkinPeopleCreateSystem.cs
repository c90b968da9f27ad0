/*
 * Creates one head sheep per skin context ahead of time, parks them all at InitVector3, and hands
 * them out by character id. On "SkinPeopleCrateSystem_SelectPlayerRole" it puts the chosen sheep
 * on the birth point and anchors the camera to it. On "SkinPeopleCrateSystem_StartPlayerRole" it
 * switches that sheep to joystick control, registers it in RuntimeData as the player, and enables
 * up to nine unused sheep as AI at the AI path points. Initialize also builds a shared pool of
 * "fusion" effect objects in EffectGoPool.
 */
using System.Collections.Generic;
using DataBase;
using UnityEngine;
using Umbrace.Unity.PurePool;

public class SkinPeopleCreateSystem : LogicSystemEntity
{
    public GameObject BirthPoint;
    public PointPath AIPoint;

    public static GameObjectPool EffectGoPool;

    public HeadSheepActorEntity CurSelectPlayer;

    /// <summary>
    /// The parking position for sheep that are not in play.
    /// </summary>
    public Vector3 InitVector3 = new Vector3(1000, 1000, 1000);

    public Dictionary<int, HeadSheepActorEntity> _AllHeadSheepActorEntities = new Dictionary<int, HeadSheepActorEntity>();
    
    public override void Initialize(IEntity entity = null)
    {
        // The scene must contain objects tagged "BirthPoint" and "AiPoint", the latter with a
        // PointPath component.
        BirthPoint = GameObject.FindGameObjectWithTag("BirthPoint");
        AIPoint = GameObject.FindGameObjectWithTag("AiPoint").GetComponent<PointPath>();
        // The collection initializer adds the entries one by one, so two contexts that share a
        // CharacterId would make it throw.
        _AllHeadSheepActorEntities = new Dictionary<int, HeadSheepActorEntity>()
        {
            //1000万的动物都可以随便放了吧，反正在没启动之前被放大无数倍都假装看不见羊
            {Context<SkinPeople2001Entity,PlayerCharacterDefine,SkinPeople2001Context>.Instance.CharacterId,Context<SkinPeople2001Entity,PlayerCharacterDefine,
                SkinPeople2001Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2002Entity,PlayerCharacterDefine,SkinPeople2002Context>.Instance.CharacterId,Context<SkinPeople2002Entity,PlayerCharacterDefine,
                SkinPeople2002Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2003Entity,PlayerCharacterDefine,SkinPeople2003Context>.Instance.CharacterId,Context<SkinPeople2003Entity,PlayerCharacterDefine,
                SkinPeople2003Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2004Entity,PlayerCharacterDefine,SkinPeople2004Context>.Instance.CharacterId,Context<SkinPeople2004Entity,PlayerCharacterDefine,
                SkinPeople2004Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2005Entity,PlayerCharacterDefine,SkinPeople2005Context>.Instance.CharacterId,Context<SkinPeople2005Entity,PlayerCharacterDefine,
                SkinPeople2005Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2006Entity,PlayerCharacterDefine,SkinPeople2006Context>.Instance.CharacterId,Context<SkinPeople2006Entity,PlayerCharacterDefine,
                SkinPeople2006Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2007Entity,PlayerCharacterDefine,SkinPeople2007Context>.Instance.CharacterId,Context<SkinPeople2007Entity,PlayerCharacterDefine,
                SkinPeople2007Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2008Entity,PlayerCharacterDefine,SkinPeople2008Context>.Instance.CharacterId,Context<SkinPeople2008Entity,PlayerCharacterDefine,
                SkinPeople2008Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2009Entity,PlayerCharacterDefine,SkinPeople2009Context>.Instance.CharacterId,Context<SkinPeople2009Entity,PlayerCharacterDefine,
                SkinPeople2009Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2010Entity,PlayerCharacterDefine,SkinPeople2010Context>.Instance.CharacterId,Context<SkinPeople2010Entity,PlayerCharacterDefine,
                SkinPeople2010Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2011Entity,PlayerCharacterDefine,SkinPeople2011Context>.Instance.CharacterId,Context<SkinPeople2011Entity,PlayerCharacterDefine,
                SkinPeople2011Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
            { Context<SkinPeople2012Entity,PlayerCharacterDefine,SkinPeople2012Context>.Instance.CharacterId,Context<SkinPeople2012Entity,PlayerCharacterDefine,
                SkinPeople2012Context>.Instance.CreateEntity(InitVector3,Vector3.zero) },
        };
        MessageDispatcher.AddListener("SkinPeopleCrateSystem_SelectPlayerRole", CreateRoleToBirthPointById,
            true);
        MessageDispatcher.AddListener("SkinPeopleCrateSystem_StartPlayerRole", StartRoleMove, true);

        // The pool creates 100 effect objects at start and can grow to 200.
        GameObjectPoolSettings itemPoolSettings = new GameObjectPoolSettings();
        itemPoolSettings.Source = Resources.Load<GameObject>("Prefabs/Effect/fusion");
        itemPoolSettings.InitialSize = 100;
        itemPoolSettings.MaximumSize = 200;
        itemPoolSettings.InitialiseOnStart = true;
        itemPoolSettings.DontDestroyOnLoad = true;
        EffectGoPool = GameObjectPoolManager.Instance.CreatePool(itemPoolSettings, GameObjectPoolManager.Instance.gameObject, true, "EffectPool");
    }

    public HeadSheepActorEntity GetHeadSheepActorEntityById(int id)
    {
        HeadSheepActorEntity result = null;
        // Returns null for an id that was never registered.
        _AllHeadSheepActorEntities.TryGetValue(id,out result);
        return result;
    }


    private void CreateRoleToBirthPointById(IMessage message)
    {
        //清掉之前的羊
        for (int i = 0; i < Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            // Each previous AI sheep is parked and marked unused so it can be picked again.
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.position = InitVector3;
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.rotation = Quaternion.identity;
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].IsUse = false;
        }

        Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Clear();

        // The message data must be a boxed int character id that is a key in the dictionary.
        int indexId = (int) message.Data;
        if (CurSelectPlayer != null)
        {
            // The previous choice is disabled and parked, so only the new selection stands at the
            // birth point.
            CurSelectPlayer.IsEnable = false;
            CurSelectPlayer.IsUse = false;
            CurSelectPlayer.transform.position = InitVector3;
        }

        CurSelectPlayer = GetHeadSheepActorEntityById(indexId);
        CurSelectPlayer.transform.position = (BirthPoint.transform.position);
        CurSelectPlayer.IsEnable = true;
        CurSelectPlayer.IsUse = true;
        Debug.Log("test");

        // The camera follows the selection and gets its x-ray target.
        MonoSingleton<CameraCtrl>.Instance.SetPlayerAnchor(CurSelectPlayer.transform);
    }


    private void StartRoleMove(IMessage message)
    {
        for (int i = 0; i < Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.position = InitVector3;
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.rotation = Quaternion.identity;
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].IsUse = false;
        }

        Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Clear();

        // Joystick control for the chosen sheep; the name then comes from the player data.
        CurSelectPlayer.InternalEntityMachine.ChangeState<AutoMoveAndTurnByJoyState>();
        //名字给值
        CurSelectPlayer.SheepName = GameKernel.GetDataCenter().PlayerData.userName;

        Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity = CurSelectPlayer;
        // Marked in use, so the AI loop below skips it.
        Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.IsUse = true;

        // Up to nine AI sheep. The n-th one takes auto name n and AI point n, so at least nine
        // names and nine points are needed.
        int createAiCount = 9;
        int nameIndexCount = 0;
        foreach (var entity in _AllHeadSheepActorEntities)
        {
            if (!entity.Value.IsUse)
            {
                entity.Value.IsUse = true;
                entity.Value.SheepName = OwnUtility.GetAutoNames()[nameIndexCount];
                nameIndexCount++;
                // nameIndexCount has already been incremented, so the minus one gives the same
                // index that was used for the name.
                entity.Value.transform.position = (AIPoint.PointList[nameIndexCount - 1].position);
                entity.Value.IsEnable = true;
                Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Add(entity.Value);
                if (createAiCount == nameIndexCount)
                {
                    break;
                }
            }
        }

        for (int i = 0; i < Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            // The AI state is switched on only after every AI sheep has been placed.
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].InternalEntityMachine.ChangeState<AiMoveState>();
        }
    }

    private void EndRoleMove(IMessage message)
    {
    }

    private void StopRoleMove(IMessage message)
    {
    }
}
