/// <summary>
/// Assimilation act of a follower: converts for its leader's flock.
/// </summary>
public class FlockSheepAssimilation : AssimilationAct
{
}
