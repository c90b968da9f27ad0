/*
 * Builds the GameObject pool for the 2012 lead sheep. It gets the PlayerCharacterDefine for
 * CharacterId and loads its resource synchronously as the source. The pool preloads one instance,
 * allows two at most and survives scene changes.
 */
using DataBase;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// 2012
public class SkinPeople2012Context : Context<SkinPeople2012Entity, PlayerCharacterDefine, SkinPeople2012Context>
{
    public int CharacterId =2012;

    /// <inheritdoc />
    public override void InitializeGoPool()
    {
        // ObjectData must be set here first, because the Source line reads its ResID.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);
        GameObjectPoolSettings GoPoolsetting = new GameObjectPoolSettings()
        {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID),//需传入空参 容量预加载初始化准备的对象 
            InitialSize = 1,
            MaximumSize = 2,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };
        GoPool = GameObjectPoolManager.Instance.CreatePool(GoPoolsetting,
            GameObjectPoolManager.Instance.gameObject, true, "SKinPeople2012SheepPool");
    }

}
