using DataBase;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// 1009
public class People1009Context : Context<People1009Entity, PlayerCharacterDefine, People1009Context>
{
    /// <summary>
    /// Selects the PlayerCharacterDefine record this pool loads its prefab from; changing it swaps
    /// the pooled model.
    /// </summary>
    public int CharacterId =1009;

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
            GameObjectPoolManager.Instance.gameObject, true, "People1009SheepPool");
    }

}
