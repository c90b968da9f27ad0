/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1010Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Follower kind 1010, spawned only by the 2010 lead.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1010;
        
    }
}
