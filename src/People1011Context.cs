using DataBase;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// 1011
public class People1011Context : Context<People1011Entity, PlayerCharacterDefine, People1011Context>
{
    /// <summary>
    /// Selects the PlayerCharacterDefine record this pool loads its prefab from; changing it swaps
    /// the pooled model.
    /// </summary>
    public int CharacterId =1011;

    /// <inheritdoc />
    public override void InitializeGoPool()
    {
        // ObjectData must be set before the settings below, since Source reads its ResID.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);
        GameObjectPoolSettings GoPoolsetting = new GameObjectPoolSettings()
        {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID),//需传入空参 容量预加载初始化准备的对象 
            InitialSize = 5,
            MaximumSize = 300,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };
        // Pool is capped at 300 followers and survives scene loads, so it is created once per
        // context.
        GoPool = GameObjectPoolManager.Instance.CreatePool(GoPoolsetting,
            GameObjectPoolManager.Instance.gameObject, true, "People1011SheepPool");
    }

}
