/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1009Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Follower kind 1009, spawned only by the 2009 lead.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId =1009;
        
    }
}
