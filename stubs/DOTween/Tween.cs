// Stand-in for DOTween's Tween (not the real library).
namespace DG.Tweening
{
    /// <summary>
    /// A running animation: its duration, loops, ease and play state, advanced each frame by the
    /// tween runner.
    /// </summary>
    public abstract class Tween
    {
        private float _elapsed;

        /// <summary>
        /// Makes a playing tween of one cycle of the given seconds.
        /// </summary>
        protected Tween(float duration)
        {
            Duration = duration;
        }

        /// <summary>Seconds of one cycle.</summary>
        internal float Duration { get; }

        /// <summary>Whether the tween is dropped when it completes (true unless set otherwise).</summary>
        internal bool AutoKill { get; set; } = true;

        /// <summary>The ease; Linear is the only one mirrored.</summary>
        internal Ease Ease { get; set; } = Ease.Linear;

        /// <summary>Number of cycles; -1 loops until paused or killed.</summary>
        internal int Loops { get; set; } = 1;

        /// <summary>How a new cycle runs.</summary>
        internal LoopType LoopType { get; set; }

        /// <summary>Whether the tween advances with time.</summary>
        internal bool IsPlaying { get; set; } = true;

        /// <summary>Whether every cycle has run.</summary>
        internal bool IsComplete { get; private set; }

        /// <summary>Whether the tween is dropped for good.</summary>
        internal bool IsKilled { get; private set; }

        /// <summary>
        /// Sets the tweened value at the given progress (0 = start value, 1 = end value).
        /// </summary>
        protected abstract void Apply(float progress);

        /// <summary>
        /// Whether the object the tween changes has been destroyed (the tween is then killed).
        /// </summary>
        protected abstract bool IsTargetDestroyed();

        /// <summary>
        /// Moves the tween on by the given seconds.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (!IsPlaying || IsComplete || IsKilled)
            {
                return;
            }
            if (IsTargetDestroyed())
            {
                IsKilled = true;
                return;
            }

            _elapsed += deltaTime;
            if (Loops >= 0 && _elapsed >= Duration * Loops)
            {
                // The last cycle ends on the end value, or on the start value for an even yoyo.
                bool endsBackward = LoopType == LoopType.Yoyo && (Loops - 1) % 2 == 1;
                Apply(endsBackward ? 0f : 1f);
                IsComplete = true;
                IsPlaying = false;
                IsKilled = AutoKill;
                return;
            }

            int cycle = (int)(_elapsed / Duration);
            float progress = (_elapsed - cycle * Duration) / Duration;
            if (LoopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                progress = 1f - progress;
            }
            Apply(progress);
        }
    }
}
