/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1012Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Follower kind 1012, spawned only by the 2012 lead.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1012;
        
    }
}
