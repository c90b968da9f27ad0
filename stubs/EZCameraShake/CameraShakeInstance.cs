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
                return new Vector3(0f, 0f, 0f);
            }

            float fade = _elapsed < _fadeInTime
                ? _elapsed / _fadeInTime
                : 1f - (_elapsed - _fadeInTime) / _fadeOutTime;
            float x = UnityEngine.Random.Range(-1f, 1f);
            float y = UnityEngine.Random.Range(-1f, 1f);
            float z = UnityEngine.Random.Range(-1f, 1f);
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            float scale = _magnitude * fade / Math.Max(length, 1f);
            return new Vector3(x * scale, y * scale, z * scale);
        }
    }
}
