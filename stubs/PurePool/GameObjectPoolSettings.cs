// Stand-in for PurePool's GameObjectPoolSettings (not the real library).
using UnityEngine;

namespace Umbrace.Unity.PurePool
{
    /// <summary>
    /// How a GameObject pool is made: what it copies and how many objects it makes and keeps.
    /// </summary>
    public class GameObjectPoolSettings
    {
        /// <summary>The object each pooled object is copied from.</summary>
        public GameObject Source { get; set; }

        /// <summary>Objects made when the pool is created (with InitialiseOnStart).</summary>
        public int InitialSize { get; set; }

        /// <summary>Most released objects kept for reuse; more are destroyed.</summary>
        public int MaximumSize { get; set; }

        /// <summary>Whether InitialSize objects are made when the pool is created.</summary>
        public bool InitialiseOnStart { get; set; }

        /// <summary>Whether the pool outlives scene loads; its objects live under the pool's parent,
        /// which decides that.</summary>
        public bool DontDestroyOnLoad { get; set; }
    }
}
