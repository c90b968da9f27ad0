// Stand-in for the LyGames SDK's lygame.LyGames (not the real SDK).

namespace lygame
{
    /// <summary>
    /// The SDK's game services under the lygame namespace; the same statics as the global LyGames.
    /// </summary>
    public class LyGames : global::LyGames
    {
    }
}
