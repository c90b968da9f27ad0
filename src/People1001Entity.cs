/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1001Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2001Entity spawns this type and disables or destroys it through
        // People1001Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1001;
        
    }
}
