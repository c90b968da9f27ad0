// Stand-in for the LyGames SDK's loader (not the real SDK).

namespace lygame
{
    /// <summary>
    /// Starts the SDK.
    /// </summary>
    public static class SdkLoader
    {
        private static bool _initialised;

        /// <summary>
        /// Marks the SDK initialised.
        /// </summary>
        public static void init()
        {
            _initialised = true;
        }
    }
}
