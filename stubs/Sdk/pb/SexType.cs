// Stand-in for the LyGames SDK's pb.SexType (not the real SDK).

namespace pb
{
    /// <summary>
    /// The player's sex as the leaderboard service stores it.
    /// </summary>
    public enum SexType
    {
        /// <summary>Male.</summary>
        EXEC_TYPE_MALE = 1,

        /// <summary>Female.</summary>
        EXEC_TYPE_FEMALE = 2
    }
}
