/// <summary>
/// Online service settings.
/// </summary>
public static class NetworkConfig
{
    /// <summary>
    /// The game's id at the leaderboard service.
    /// </summary>
    public const string GAMEID = "yjcc";
}
