// Stand-in for EZCameraShake's CameraShaker (not the real library).
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Shakes its object by offsetting the localPosition, then puts it back.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        /// <summary>The last CameraShaker woken.</summary>
        public static CameraShaker Instance;

        private readonly List<CameraShakeInstance> _shakes = new List<CameraShakeInstance>();
        private Vector3 _restPosition;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shakes for fadeInTime + fadeOutTime seconds: a random offset within magnitude, growing
        /// over the fade in and shrinking over the fade out. Roughness is not used.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (_shakes.Count == 0)
            {
                _restPosition = transform.localPosition;
            }
            _shakes.Add(new CameraShakeInstance(magnitude, fadeInTime, fadeOutTime));
        }

        private void Update()
        {
            if (_shakes.Count == 0)
            {
                return;
            }

            Vector3 position = _restPosition;
            foreach (CameraShakeInstance shake in _shakes)
            {
                position += shake.Advance(Time.deltaTime);
            }
            _shakes.RemoveAll(shake => shake.IsOver);

            // Once the last shake is over the offsets are zero, so this puts the object back.
            transform.localPosition = position;
        }
    }
}
