// Stand-in for the LyGames SDK's pb.GameRankUserInfo (not the real SDK).

namespace pb
{
    /// <summary>
    /// One row of a leaderboard.
    /// </summary>
    public class GameRankUserInfo
    {
        /// <summary>Place on the board, 1 for the best.</summary>
        public int rank_id;

        /// <summary>Shown name.</summary>
        public string user_name;

        /// <summary>Score as text.</summary>
        public string score;

        /// <summary>Name of the head picture.</summary>
        public string head_id;
    }
}
