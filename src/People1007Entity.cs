/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1007Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2007Entity spawns this type and disables or destroys it through
        // People1007Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1007;
        
    }
}
