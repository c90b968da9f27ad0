using UnityEngine;

/// <summary>
/// Lead of one herd; each subclass spawns, stops and destroys only its own follower type.
/// </summary>
public abstract class HeadSheepActorEntity : SheepActorEntity
{
    /// <summary>
    /// 是否被使用
    /// </summary>
    public bool IsUse;
    /// <summary>
    /// 羊群数量
    /// </summary>
    public int FlockNum;
    /// <summary>
    /// 创建生成顺时针朝向
    /// </summary>
    public Quaternion LookQuaternion;

    public GameObject TargetGo;
    /// <inheritdoc />
    public abstract FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo);

    /// <summary>
    /// 停止领羊的
    /// </summary>
    public abstract void StopHeadSheepActorEntity();
    /// <summary>
    /// 销毁指定领羊的
    /// </summary>
    public abstract void DestoryAllSheepActorEntity();

    public string SheepName;

    public bool IsDie;
    /// <inheritdoc />
    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        // Reused leads keep the recycle flag from their last use, so it is cleared on acquire.
        IsRecycling = false;
    }
}
