/*
 * Base for every sheep entity. It holds the recycling flag, flock resource id, followed lead,
 * assimilating lead and sheep type. It can snapshot its transform into a pooled TrInfo, which a
 * lead sheep's CreateFlockSheepActorEntity reads to place a new follower and then pushes back to
 * the pool.
 */
using DataBase;
using UnityEngine;

/// <summary>
/// 羊实体基类
/// </summary>
public abstract class SheepActorEntity : RoleActorEntity<PlayerCharacterDefine>
{
    /// <summary>
    /// 是否被回收
    /// </summary>
    public bool IsRecycling;

    /// <summary>
    /// 属于哪一个羊群创建 无需根据这个绑定因为都统一用一个父级层级管理 除非要使用层级差销毁
    /// </summary>
    public int FlockResId;

    /// <summary>
    /// 跟随对象实体
    /// </summary>
    public HeadSheepActorEntity HeadSheepActorEntity;

    /// <summary>
    /// 被染化的领羊的
    /// </summary>
    public HeadSheepActorEntity AssimilationHeadSheepActorEntity;
    
    /// <summary>
    /// 羊实体类型
    /// </summary>
    public SheepType SheepType=SheepType.FreeSheep;

    public TrInfo GetTrInfo()
    {
        // The instance comes from the shared static pool. Whoever receives it owns it until it is
        // pushed back; the lead sheep's spawn method does that after reading Pos and Rotate.
        TrInfo trInfo = TrInfoObjPool.Get();
        trInfo.Pos = transform.position;
        trInfo.Rotate = transform.eulerAngles;
        return trInfo;
    }

    public class TrInfo
    {
        public Vector3 Pos;
        public Vector3 Rotate;
    }
    
    public static ObjectPool<TrInfo> TrInfoObjPool = new ObjectPool<TrInfo>(() => { return new TrInfo(); },
        (trInfo) =>
        {
            trInfo.Pos = Vector3.zero;
            trInfo.Rotate = Vector3.zero;
        });
}
