// Stand-in for PurePool's GameObjectPoolManager (not the real library).
using UnityEngine;

namespace Umbrace.Unity.PurePool
{
    /// <summary>
    /// Makes GameObject pools; its object is where the pools' objects usually live.
    /// </summary>
    public class GameObjectPoolManager : MonoSingleton<GameObjectPoolManager>
    {
        /// <summary>
        /// Makes a pool from the settings whose objects are made under parent; the bool and the name
        /// are not used.
        /// </summary>
        public GameObjectPool CreatePool(GameObjectPoolSettings settings, GameObject parent, bool ignored, string name)
        {
            return new GameObjectPool(settings, parent);
        }
    }
}
