/// <summary>
/// Assimilation act of a leader: converts for its own flock.
/// </summary>
public class HeadSheepAssimilation : AssimilationAct
{
}
