/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1012Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // Follower kind 1012; no lead shown here spawns it.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1012;
        
    }
}
