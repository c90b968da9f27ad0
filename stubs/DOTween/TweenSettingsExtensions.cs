// Stand-in for DOTween's TweenSettingsExtensions (not the real library).
namespace DG.Tweening
{
    /// <summary>
    /// Settings chained on a tween.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Sets whether the tween is dropped when it completes.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.AutoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>
        /// Sets the tween's ease.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.Ease = ease;
            return t;
        }

        /// <summary>
        /// Sets the number of cycles (-1 loops forever) and how each runs.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.Loops = loops;
            t.LoopType = loopType;
            return t;
        }
    }
}
