/// <summary>
/// Marker for anything an entity state machine can drive.
/// </summary>
public interface IEntity
{
}
