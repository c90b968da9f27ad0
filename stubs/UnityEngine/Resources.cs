// Stand-in for the Unity engine's asset loading (Resources, TextAsset, Texture2D, Sprite, AudioClip, Material,
// WWW); not the real engine. Assets are read from the Resources folder next to the built program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path without extension: prefabs (.prefab descriptions), text (.txt), pictures (.png),
    /// sounds (.wav) and materials (.mat). A loaded prefab is a template that never runs.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> Cache = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (Cache.TryGetValue((path, type), out Object cached))
            {
                return cached;
            }
            string file = Path.Combine(Root, path);
            Object asset = null;
            if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
            {
                asset = Prefab.Build(Prefab.Parse(File.ReadAllText(file + ".prefab")));
            }
            else if (type == typeof(TextAsset) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            }
            else if ((type == typeof(Sprite) || type == typeof(Texture2D)) && File.Exists(file + ".png"))
            {
                Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
                asset = type == typeof(Texture2D)
                    ? texture
                    : Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                asset = new AudioClip();
            }
            else if (type == typeof(Material) && File.Exists(file + ".mat"))
            {
                asset = new Material();
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
            }
            Cache[(path, type)] = asset;
            return asset;
        }
    }

    /// <summary>A text file asset.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>A picture; only its size is known (read from the PNG header).</summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }

        internal static Texture2D FromPng(byte[] png) => new Texture2D(BigEndian(png, 16), BigEndian(png, 20));

        private static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
    }

    /// <summary>A part of a texture shown as a picture.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    /// <summary>A sound placeholder.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>A material placeholder.</summary>
    public class Material : Object
    {
    }

    /// <summary>
    /// Reads a local file (a path or a file:// url) at once; a file that can't be read gives an error.
    /// </summary>
    public class WWW : IDisposable
    {
        private byte[] _bytes;

        public WWW(string url)
        {
            try
            {
                _bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
            }
            catch (IOException e)
            {
                error = e.Message;
            }
        }

        public bool isDone => true;

        public string error { get; private set; }

        public void Dispose() => _bytes = null;

        public Texture2D texture => Texture2D.FromPng(_bytes);
    }
}
