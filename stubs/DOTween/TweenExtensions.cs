// Stand-in for DOTween's TweenExtensions (not the real library).
namespace DG.Tweening
{
    /// <summary>
    /// Controls of a made tween.
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Lets a paused tween advance again (a completed or killed tween stays as it is).
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (!t.IsComplete && !t.IsKilled)
            {
                t.IsPlaying = true;
            }
            return t;
        }

        /// <summary>
        /// Holds the tween where it is.
        /// </summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            t.IsPlaying = false;
            return t;
        }
    }
}
