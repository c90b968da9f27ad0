// Stand-in for the Timers library's timer (not the real library).
using UnityEngine.Events;

namespace Timers
{
    /// <summary>
    /// One timer of <see cref="TimersManager"/>: a delegate called after a number of seconds, once or
    /// at every interval.
    /// </summary>
    public class Timer
    {
        private readonly UnityAction _action;

        internal Timer(float seconds, UnityAction action, bool loopable)
        {
            Seconds = seconds;
            _action = action;
            Loopable = loopable;
        }

        /// <summary>Seconds until the call (the interval for a loopable timer).</summary>
        internal float Seconds { get; }

        /// <summary>Whether the timer calls again at every interval.</summary>
        internal bool Loopable { get; }

        /// <summary>Scaled seconds counted since the last call or the start.</summary>
        internal float Elapsed { get; set; }

        /// <summary>Whether the timer holds its count.</summary>
        internal bool Paused { get; private set; }

        /// <summary>Whether the timer has been taken out of its manager.</summary>
        internal bool Removed { get; set; }

        /// <summary>
        /// The delegate this timer calls.
        /// </summary>
        public UnityAction Delegate()
        {
            return _action;
        }

        /// <summary>
        /// Holds (true) or resumes (false) the count.
        /// </summary>
        public void SetPaused(bool paused)
        {
            Paused = paused;
        }
    }
}
