/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1006Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2006Entity spawns this type and disables or destroys it through
        // People1006Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1006;
        
    }
}
