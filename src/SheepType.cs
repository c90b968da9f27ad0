/// <summary>
/// Kind of sheep.
/// </summary>
public enum SheepType
{
    /// <summary>
    /// Free sheep of no flock.
    /// </summary>
    FreeSheep,

    /// <summary>
    /// Follower in a flock.
    /// </summary>
    FlockSheep,

    /// <summary>
    /// Leader of a flock.
    /// </summary>
    HeadSheep
}
