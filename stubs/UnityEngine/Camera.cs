// Stand-in for the Unity engine's cameras, canvas, renderers, sound and animation components; not the real
// engine. Nothing is drawn or played: they record what they were told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera looking along its forward axis at the 1080 x 1920 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>Screen pixels (x, y) and the depth in front of the camera (z).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float z = Math.Abs(p.z) < 1E-5f ? 1E-5f : p.z;
            return new Vector3(Screen.width / 2f + p.x * focal / z, Screen.height / 2f + p.y * focal / z, p.z);
        }
    }

    /// <summary>The root of the UI.</summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    /// <summary>
    /// UI placement helpers; the UI's world space is the screen in pixels.
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0);
            return true;
        }
    }

    /// <summary>Something drawn with a material.</summary>
    public class Renderer : Component
    {
        private Material _material;

        /// <summary>Throws on a destroyed renderer, as the engine does.</summary>
        public Material material
        {
            get { return Live()._material; }
            set { Live()._material = value; }
        }

        private Renderer Live() =>
            Destroyed ? throw new NullReferenceException("The destroyed " + name + " is still used.") : this;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// A sound player; it records what it played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>Not engine API: the clips given to PlayOneShot, oldest first.</summary>
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
    }

    /// <summary>An animation state machine; it records the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        public string playing { get; private set; }

        public void Play(string stateName) => playing = stateName;
    }

    /// <summary>Legacy animation; it records the clip it was told to play.</summary>
    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }
}
