// Stand-in for the Unity engine's coroutines and their waits; not the real engine.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Something a coroutine can wait for.
    /// </summary>
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting(float deltaTime) => false;
    }

    /// <summary>
    /// Waits that many scaled seconds.
    /// </summary>
    public class WaitForSeconds : YieldInstruction
    {
        private float _left;

        public WaitForSeconds(float seconds)
        {
            _left = seconds;
        }

        internal override bool KeepWaiting(float deltaTime)
        {
            _left -= deltaTime;
            return _left > 0;
        }
    }

    /// <summary>
    /// Waits until the condition holds, checked once a frame.
    /// </summary>
    public class WaitUntil : YieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        internal override bool KeepWaiting(float deltaTime) => !_predicate();
    }

    /// <summary>
    /// A running routine of a script; it stops when its script's object is destroyed or inactive.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private YieldInstruction _wait;
        internal readonly int StartFrame = EngineLoop.FrameCount;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal void MoveNext()
        {
            Done = !_routine.MoveNext();
            _wait = Done ? null : _routine.Current as YieldInstruction;
        }

        /// <summary>Resumes the routine once what it waits for is over.</summary>
        internal void Tick(float deltaTime)
        {
            if (_wait != null && _wait.KeepWaiting(deltaTime))
            {
                return;
            }
            MoveNext();
        }

        internal override bool KeepWaiting(float deltaTime) => !Done;
    }
}
