/// <summary>
/// Assimilation act of a free sheep: a free sheep has no leader, so it converts nothing.
/// </summary>
public class FreeSheepAssimilation : AssimilationAct
{
}
