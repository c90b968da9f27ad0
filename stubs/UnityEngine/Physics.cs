// Stand-in for the Unity engine's trigger physics (Collider, BoxCollider, SphereCollider, Physics, RaycastHit);
// not the real engine. Colliders are axis-aligned boxes from their size and scale; rotation is ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A trigger volume; enabled colliders on active objects that start to overlap send OnTriggerEnter to
    /// the scripts of both objects.
    /// </summary>
    public abstract class Collider : Behaviour
    {
        internal abstract (Vector3 min, Vector3 max) Bounds();
    }

    /// <summary>A box of the given size around its center.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            Vector3 c = transform.TransformPoint(center);
            return (c - half, c + half);
        }
    }

    /// <summary>A ball of the given radius, taken as the box around it.</summary>
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = transform.position;
            return (c - Vector3.one * r, c + Vector3.one * r);
        }
    }

    /// <summary>What a ray hit.</summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public float distance { get; internal set; }
    }

    /// <summary>
    /// Ray queries and the per-frame trigger check.
    /// </summary>
    public static class Physics
    {
        private static List<(Collider c, Vector3 min, Vector3 max)> Live()
        {
            List<(Collider, Vector3, Vector3)> list = new List<(Collider, Vector3, Vector3)>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    (Vector3 min, Vector3 max) = c.Bounds();
                    list.Add((c, min, max));
                }
            }
            return list;
        }

        /// <summary>Every collider the ray crosses within maxDistance.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach ((Collider c, Vector3 min, Vector3 max) in Live())
            {
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = origin[axis], v = d[axis], lo = min[axis], hi = max[axis];
                    if (Math.Abs(v) < 1E-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss)
                {
                    hits.Add(new RaycastHit { collider = c, distance = near });
                }
            }
            return hits.ToArray();
        }

        /// <summary>Sends OnTriggerEnter for pairs that overlap now and did not in the last frame.</summary>
        internal static void SendTriggers(HashSet<(int, int)> touching)
        {
            List<(Collider c, Vector3 min, Vector3 max)> live = Live();
            live.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count && live[j].min.x <= live[i].max.x; j++)
                {
                    if (live[i].min.y > live[j].max.y || live[j].min.y > live[i].max.y ||
                        live[i].min.z > live[j].max.z || live[j].min.z > live[i].max.z ||
                        live[i].c.gameObject == live[j].c.gameObject)
                    {
                        continue;
                    }
                    int a = live[i].c.GetInstanceID(), b = live[j].c.GetInstanceID();
                    (int, int) key = a < b ? (a, b) : (b, a);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add((live[i].c, live[j].c));
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b) in entered)
            {
                Notify(a, b);
                Notify(b, a);
            }
        }

        private static void Notify(Collider self, Collider other)
        {
            foreach (Component c in self.gameObject.Components.ToArray())
            {
                if (c is MonoBehaviour m && m.enabled && self.gameObject.activeInHierarchy)
                {
                    EngineLoop.SendTrigger(c, other);
                }
            }
        }
    }
}
