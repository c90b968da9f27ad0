/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1011Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Follower kind 1011, spawned only by the 2011 lead.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1011;
        
    }
}
