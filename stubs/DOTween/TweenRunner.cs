// Stand-in for DOTween's hidden update component (not the real library).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Hidden component that advances every tween each frame by Time.deltaTime; made on first use
    /// and kept across scene loads.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;

        private readonly List<Tween> _tweens = new List<Tween>();

        /// <summary>
        /// Puts a new tween under the runner, making the runner when there is none.
        /// </summary>
        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                _instance = go.AddComponent<TweenRunner>();
                Object.DontDestroyOnLoad(go);
            }
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in _tweens.ToArray())
            {
                tween.Advance(deltaTime);
            }
            _tweens.RemoveAll(tween => tween.IsKilled);
        }
    }
}
