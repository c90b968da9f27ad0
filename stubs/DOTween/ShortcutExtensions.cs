// Stand-in for DOTween's ShortcutExtensions (not the real library).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens made straight from engine objects.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Tweens the transform's localScale from its current value (read now) to endValue over
        /// duration seconds; the tween starts playing at once.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 startValue = target.localScale;
            Tweener tweener = new Tweener(duration, target, progress =>
            {
                target.localScale = Vector3.Lerp(startValue, endValue, progress);
            });
            TweenRunner.Add(tweener);
            return tweener;
        }
    }
}
