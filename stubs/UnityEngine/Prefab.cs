// Stand-in for the Unity engine's prefabs; not the real engine. A prefab is a small text description
// (see README, "Prefab descriptions"); a copy is built anew from it for every Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
    /// <summary>One object line of a prefab description and the lines indented under it.</summary>
    internal sealed class PrefabNode
    {
        public string Name;
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public readonly List<List<string>> Components = new List<List<string>>();
        public readonly List<PrefabNode> Children = new List<PrefabNode>();
    }

    /// <summary>
    /// Reads prefab descriptions and builds objects from them.
    /// </summary>
    internal static class Prefab
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        public static PrefabNode Parse(string text)
        {
            List<PrefabNode> open = new List<PrefabNode>();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                List<string> tokens = Tokens(line.Trim());
                PrefabNode node = new PrefabNode { Name = tokens[0] };
                List<string> target = null;
                foreach (string token in tokens.Skip(1))
                {
                    if (token == "|")
                    {
                        target = new List<string>();
                        node.Components.Add(target);
                    }
                    else if (target != null)
                    {
                        target.Add(token);
                    }
                    else
                    {
                        int eq = token.IndexOf('=');
                        node.Settings[token.Substring(0, eq)] = token.Substring(eq + 1);
                    }
                }
                open.RemoveRange(depth, open.Count - depth);
                if (depth > 0)
                {
                    open[depth - 1].Children.Add(node);
                }
                open.Add(node);
            }
            return open[0];
        }

        private static List<string> Tokens(string line)
        {
            List<string> tokens = new List<string>();
            string current = "";
            bool quoted = false;
            foreach (char ch in line + " ")
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                }
                else if (ch == ' ' && !quoted)
                {
                    if (current.Length > 0)
                    {
                        tokens.Add(current);
                    }
                    current = "";
                }
                else
                {
                    current += ch;
                }
            }
            return tokens;
        }

        /// <summary>Builds the object tree with its components and fields; it is not live yet.</summary>
        public static GameObject Build(PrefabNode node)
        {
            List<(Component, List<string>)> made = new List<(Component, List<string>)>();
            GameObject root = Make(node, made);
            foreach ((Component c, List<string> line) in made)
            {
                foreach (string assignment in line.Skip(1))
                {
                    int eq = assignment.IndexOf('=');
                    Assign(c, assignment.Substring(0, eq), assignment.Substring(eq + 1), root);
                }
            }
            return root;
        }

        private static GameObject Make(PrefabNode node, List<(Component, List<string>)> made)
        {
            bool rect = node.Components.Any(c => c[0] == "RectTransform");
            // Every object built here takes the node's name as written, so the root made for
            // Instantiate lacks the "(Clone)" suffix that Unity adds to the copy's root.
            GameObject go = new GameObject(node.Name, rect) { Source = node };
            if (node.Settings.TryGetValue("tag", out string tag))
            {
                go.tag = tag;
            }
            go.ActiveSelf = !node.Settings.TryGetValue("active", out string active) || active != "false";
            go.transform.localPosition = Setting(node, "pos", Vector3.zero);
            go.transform.localScale = Setting(node, "scale", Vector3.one);
            go.transform.localRotation = Quaternion.Euler(Setting(node, "euler", Vector3.zero));
            foreach (List<string> component in node.Components)
            {
                if (component[0] != "RectTransform")
                {
                    made.Add((go.AddComponentQuietly(FindType(component[0])), component));
                }
            }
            foreach (PrefabNode child in node.Children)
            {
                Transform t = Make(child, made).transform;
                t.SetParent(go.transform, false);
            }
            return go;
        }

        private static Vector3 Setting(PrefabNode node, string key, Vector3 fallback) =>
            node.Settings.TryGetValue(key, out string v) ? (Vector3)Convert(v, typeof(Vector3), null) : fallback;

        private static Type FindType(string name)
        {
            if (!Types.TryGetValue(name, out Type type))
            {
                type = AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies
                    .SelectMany(Loadable)
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                    ?? throw new ArgumentException("Unknown component in prefab: " + name);
                Types[name] = type;
            }
            return type;
        }

        private static IEnumerable<Type> Loadable(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>Sets a field or property, reaching into nested objects along a dotted path.</summary>
        private static void Assign(object target, string path, string value, GameObject root)
        {
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                (Type type, Func<object> get, Action<object> set) = Member(target, parts[i]);
                if (i == parts.Length - 1)
                {
                    set(Convert(value, type, root));
                    return;
                }
                object inner = get();
                if (inner == null)
                {
                    inner = Activator.CreateInstance(type);
                    set(inner);
                }
                target = inner;
            }
        }

        private static (Type, Func<object>, Action<object>) Member(object target, string name)
        {
            // Private members are matched as well as public ones, and properties as well as
            // fields, so a setting can run a property setter; Unity's serialization fills only
            // public or SerializeField fields and never calls setters.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    return (f.FieldType, () => f.GetValue(target), v => f.SetValue(target, v));
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null)
                {
                    return (p.PropertyType, () => p.GetValue(target), v => p.SetValue(target, v));
                }
            }
            throw new ArgumentException($"No field {name} on {target.GetType().Name}");
        }

        private static object Convert(string value, Type type, GameObject root)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] items = value.Split(',');
                IList list = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    object item = Convert(items[i], element, root);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (value.StartsWith("res:"))
                {
                    return Resources.Load(value.Substring(4), type);
                }
                GameObject go = value == "/" ? root : root.transform.Find(value.Substring(1))?.gameObject
                    ?? throw new ArgumentException("No object at " + value + " in prefab " + root.name);
                // A component reference resolves to the first component of that type on the object
                // at the path, while Unity keeps a reference to the exact component, even where
                // one object holds several of that type.
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            float[] n = type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color)
                ? value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray()
                : null;
            if (type == typeof(Vector3))
            {
                return new Vector3(n[0], n[1], n[2]);
            }
            if (type == typeof(Vector2))
            {
                return new Vector2(n[0], n[1]);
            }
            if (type == typeof(Color))
            {
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
