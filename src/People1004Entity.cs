/// <summary>
/// 可操作羊控制实体
/// </summary>
public class People1004Entity : FlockSheepActorEntity
{
    /// <inheritdoc />
    public override void OnCreateDataInitialize()
    {
        // SkinPeople2004Entity spawns this type and disables or destroys it through
        // People1004Context.
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1004;
        
    }
}
