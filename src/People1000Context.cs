using DataBase;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// 1000
public class People1000Context : Context<People1000Entity, PlayerCharacterDefine, People1000Context>
{
    /// <summary>
    /// Selects the PlayerCharacterDefine record this pool loads its prefab from; changing it swaps
    /// the pooled model.
    /// </summary>
    public int CharacterId =1000;

    /// <inheritdoc />
    public override void InitializeGoPool()
    {
        // ObjectData must be set before the settings below, since Source reads its ResID.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);
        GameObjectPoolSettings GoPoolsetting = new GameObjectPoolSettings()
        {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID),//需传入空参 容量预加载初始化准备的对象 
            InitialSize = 40,
            MaximumSize = 500,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };
        // Pool is capped at 500 instances, since the game keeps about 150 to 300 free sheep at
        // once, and survives scene loads, so it is created once per context.
        GoPool = GameObjectPoolManager.Instance.CreatePool(GoPoolsetting,
            GameObjectPoolManager.Instance.gameObject, true, "People1000SheepPool");
    }

}
