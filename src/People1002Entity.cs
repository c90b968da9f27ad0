/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1002Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2002Entity spawns this type and disables or destroys it through
        // People1002Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1002;
        
    }
}
