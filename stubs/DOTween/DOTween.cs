// Stand-in for DOTween's DOTween class (not the real library).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Reads the current value of a tweened property.
    /// </summary>
    public delegate T DOGetter<out T>();

    /// <summary>
    /// Writes a new value to a tweened property.
    /// </summary>
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Makes generic tweens.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// Tweens an int from its current value (read now) to endValue over duration seconds;
        /// the tween starts playing at once.
        /// </summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int startValue = getter();
            Tweener tweener = new Tweener(duration, null, progress =>
            {
                setter(Mathf.RoundToInt(Mathf.Lerp(startValue, endValue, progress)));
            });
            TweenRunner.Add(tweener);
            return tweener;
        }
    }
}
