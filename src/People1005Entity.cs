/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1005Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2005Entity spawns this type and disables or destroys it through
        // People1005Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1005;
        
    }
}
