// Stand-in for EZCameraShake's CameraShakeInstance (not the real library).
using System;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// One running shake of a <see cref="CameraShaker"/>.
    /// </summary>
    internal class CameraShakeInstance
    {
        private readonly float _magnitude;
        private readonly float _fadeInTime;
        private readonly float _fadeOutTime;
        private float _elapsed;

        /// <summary>
        /// Starts a shake of the given strength and fade times.
        /// </summary>
        internal CameraShakeInstance(float magnitude, float fadeInTime, float fadeOutTime)
        {
            _magnitude = magnitude;
            _fadeInTime = fadeInTime;
            _fadeOutTime = fadeOutTime;
        }

        /// <summary>Whether the fade in and fade out are over.</summary>
        internal bool IsOver
        {
            get { return _elapsed >= _fadeInTime + _fadeOutTime; }
        }

        /// <summary>
        /// Moves the shake on by the given seconds and answers its offset for now: a random vector
        /// within the magnitude, scaled by the fade (zero once over).
        /// </summary>
        internal Vector3 Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            if (IsOver)
            {
                return Vector3.zero;
            }

            float fade = _elapsed < _fadeInTime
                ? _elapsed / _fadeInTime
                : 1f - (_elapsed - _fadeInTime) / _fadeOutTime;
            Vector3 offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                UnityEngine.Random.Range(-1f, 1f));
            return offset * (_magnitude * fade / Math.Max(offset.magnitude, 1f));
        }
    }
}
