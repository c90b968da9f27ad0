/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1003Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2003Entity spawns this type and disables or destroys it through
        // People1003Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1003;
        
    }
}
