// Stand-in for the LyGames SDK's user info (not the real SDK).

/// <summary>
/// The player's profile on the leaderboard service.
/// </summary>
public class GameUserInfo
{
    /// <summary>Shown name.</summary>
    public string user_name;

    /// <summary>Sex, a pb.SexType value.</summary>
    public int sex;

    /// <summary>Name of the head picture.</summary>
    public string head_id;
}
