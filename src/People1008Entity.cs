/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1008Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2008Entity spawns this type and disables or destroys it through
        // People1008Context. This type is the one that lead manages.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1008;
        
    }
}
