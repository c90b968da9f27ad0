// Stand-in for the LyGames SDK's welvabex.WelvaBexRank (not the real SDK).

namespace welvabex
{
    /// <summary>
    /// The leaderboard service under a second name; the same statics as lygame.LyGameRank.
    /// </summary>
    public class WelvaBexRank : lygame.LyGameRank
    {
    }
}
