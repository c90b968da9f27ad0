// Stand-in for the Timers library's manager (not the real library).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Timers
{
    /// <summary>
    /// Runs timers counted in scaled time (Time.deltaTime), so a pause (timeScale 0) holds them.
    /// </summary>
    public class TimersManager : MonoSingleton<TimersManager>
    {
        private readonly List<Timer> _timers = new List<Timer>();

        /// <summary>
        /// Calls the action once after the given seconds, then drops the timer. The owner is not used.
        /// </summary>
        public Timer SetTimer(object owner, float seconds, UnityAction action)
        {
            return Add(new Timer(seconds, action, false));
        }

        /// <summary>
        /// Calls the action every interval of the given seconds until cleared. The owner is not used.
        /// </summary>
        public Timer SetLoopableTimer(object owner, float seconds, UnityAction action)
        {
            return Add(new Timer(seconds, action, true));
        }

        /// <summary>
        /// Removes every timer whose delegate equals the given one.
        /// </summary>
        public void ClearTimer(UnityAction action)
        {
            foreach (Timer timer in _timers.ToArray())
            {
                if (timer.Delegate() == action)
                {
                    Remove(timer);
                }
            }
        }

        private Timer Add(Timer timer)
        {
            _timers.Add(timer);
            return timer;
        }

        private void Remove(Timer timer)
        {
            timer.Removed = true;
            _timers.Remove(timer);
        }

        private void Update()
        {
            // Timers set during a call are not in this copy, so they start counting next frame.
            Timer[] running = _timers.ToArray();
            float deltaTime = Time.deltaTime;
            foreach (Timer timer in running)
            {
                if (timer.Removed || timer.Paused)
                {
                    continue;
                }
                timer.Elapsed += deltaTime;
                while (!timer.Removed && !timer.Paused && timer.Elapsed >= timer.Seconds)
                {
                    timer.Elapsed -= timer.Seconds;
                    if (!timer.Loopable)
                    {
                        Remove(timer);
                    }
                    timer.Delegate()();
                    if (timer.Seconds <= 0)
                    {
                        // A zero interval calls once a frame.
                        break;
                    }
                }
            }
        }
    }
}
