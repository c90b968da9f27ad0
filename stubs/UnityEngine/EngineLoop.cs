// Stand-in for the Unity engine's player loop; not the real engine. Step is not engine API: only the
// host program and the tests call it, to advance the game by one frame.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene's live objects and the frame loop, in the engine's order: Start before a script's first
    /// Update, FixedUpdate, Update, coroutines, invokes, LateUpdate, trigger events, then pending destroys.
    /// </summary>
    public static class EngineLoop
    {
        internal sealed class PendingInvoke
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
        private static readonly HashSet<(int, int)> Touching = new HashSet<(int, int)>();
        private static readonly Dictionary<(Type, string), Delegate> Messages = new Dictionary<(Type, string), Delegate>();

        /// <summary>Exceptions thrown by scripts during frames; they are logged and the frame goes on, as in the engine.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static int FrameCount;

        /// <summary>Advances the game by one frame of the given (unscaled) seconds.</summary>
        public static void Step(float seconds)
        {
            FrameCount++;
            Time.unscaledDeltaTime = seconds;
            // Here deltaTime is the step times timeScale with no cap, whereas Unity caps it at
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Behaviour> starting = Running(false);
            while (starting.Count > 0)
            {
                foreach (Behaviour b in starting)
                {
                    b.Started = true;
                    Send(b, "Start");
                }
                starting = Running(false);
            }
            // In this stub FixedUpdate runs exactly once per frame, just before Update, with no
            // fixed timestep; Unity runs it zero or more times per frame to keep pace with its
            // fixed step.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (Behaviour b in Running(true))
                {
                    if (b.enabled && b.gameObject.activeInHierarchy)
                    {
                        Send(b, message);
                    }
                }
            }
            RunCoroutines();
            RunInvokes();
            foreach (Behaviour b in Running(true))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "LateUpdate");
                }
            }
            // This stub sends trigger events after LateUpdate, while Unity sends OnTriggerEnter
            // during its physics step, which follows FixedUpdate and comes before Update.
            Physics.SendTriggers(Touching);
            DestroyPending();
            Input.EndFrame();
        }

        private static List<Behaviour> Running(bool started)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.Components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && b.Started == started)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.Done || !c.Owner.gameObject.activeInHierarchy)
                {
                    Coroutines.Remove(c);
                }
                else if (c.StartFrame != FrameCount)
                {
                    Guard(() => c.Tick(Time.deltaTime));
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke i in Invokes.ToArray())
            {
                i.Time -= Time.deltaTime;
                if (i.Time > 0)
                {
                    continue;
                }
                Invokes.Remove(i);
                if (i.Target)
                {
                    MethodInfo m = FindMethod(i.Target.GetType(), i.Method, Type.EmptyTypes);
                    // When the name has no parameterless method, m is null, so the call throws
                    // inside Guard and a NullReferenceException is logged and kept in Errors;
                    // Unity instead logs an error saying the method could not be called.
                    Guard(() => m.Invoke(i.Target, null));
                }
            }
        }

        private static void DestroyPending()
        {
            while (PendingDestroy.Count > 0)
            {
                Object[] batch = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o is GameObject go && !go.Destroyed)
                    {
                        go.transform.parent?.Children.Remove(go.transform);
                        Kill(go);
                    }
                    else if (o is Component c && !c.Destroyed)
                    {
                        Finish(c, c.gameObject.activeInHierarchy);
                        c.gameObject.Components.Remove(c);
                    }
                }
            }
        }

        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray())
            {
                Kill(child.gameObject);
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.Components)
            {
                Finish(c, active);
            }
            go.Destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>OnDisable if it was running, OnDestroy if it had woken, then marks it destroyed.</summary>
        private static void Finish(Component c, bool active)
        {
            if (active && c is Behaviour b && b.enabled)
            {
                Send(c, "OnDisable");
            }
            if (c.Awoken)
            {
                Send(c, "OnDestroy");
            }
            c.Destroyed = true;
        }

        /// <summary>Makes a built object and its children live, waking the active ones.</summary>
        internal static void Register(GameObject root)
        {
            ChangeHierarchy(root, () => MarkLive(root));
        }

        private static void MarkLive(GameObject go)
        {
            go.IsLive = true;
            Objects.Add(go);
            foreach (Transform child in go.transform.Children)
            {
                MarkLive(child.gameObject);
            }
        }

        /// <summary>Applies a change, then sends Awake/OnEnable or OnDisable to objects whose activity changed.</summary>
        internal static void ChangeHierarchy(GameObject root, System.Action change)
        {
            List<(GameObject, bool)> before = new List<(GameObject, bool)>();
            Collect(root, before);
            change();
            foreach ((GameObject go, bool wasActive) in before)
            {
                bool isActive = go.activeInHierarchy;
                if (isActive == wasActive)
                {
                    continue;
                }
                foreach (Component c in go.Components.ToArray())
                {
                    if (isActive)
                    {
                        Wake(c);
                    }
                    else if (c is Behaviour b && b.enabled)
                    {
                        Send(c, "OnDisable");
                    }
                }
            }
        }

        private static void Collect(GameObject go, List<(GameObject, bool)> list)
        {
            list.Add((go, go.activeInHierarchy));
            foreach (Transform child in go.transform.Children)
            {
                Collect(child.gameObject, list);
            }
        }

        /// <summary>Awake the first time a component is active, then OnEnable when it is enabled.</summary>
        internal static void Wake(Component c)
        {
            if (!c.Awoken)
            {
                c.Awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
            {
                Send(c, "OnEnable");
            }
        }

        /// <summary>Calls the component's message method of that name, if it has one.</summary>
        internal static void Send(Component c, string message)
        {
            if (Message(c.GetType(), message, null) is Action<Component> call)
            {
                Guard(() => call(c));
            }
        }

        internal static void SendTrigger(Component c, Collider other)
        {
            if (Message(c.GetType(), "OnTriggerEnter", typeof(Collider)) is Action<Component, Collider> call)
            {
                Guard(() => call(c, other));
            }
        }

        private static Delegate Message(Type type, string name, Type argument)
        {
            if (Messages.TryGetValue((type, name), out Delegate d))
            {
                return d;
            }
            MethodInfo m = FindMethod(type, name, argument == null ? Type.EmptyTypes : new[] { argument });
            if (m != null)
            {
                ParameterExpression self = Expression.Parameter(typeof(Component));
                Expression target = Expression.Convert(self, m.DeclaringType);
                if (argument == null)
                {
                    d = Expression.Lambda<Action<Component>>(Expression.Call(target, m), self).Compile();
                }
                else
                {
                    ParameterExpression arg = Expression.Parameter(argument);
                    d = Expression.Lambda<Action<Component, Collider>>(Expression.Call(target, m, arg), self, arg).Compile();
                }
            }
            Messages[(type, name)] = d;
            return d;
        }

        private static MethodInfo FindMethod(Type type, string name, Type[] arguments)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, arguments, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        private static void Guard(System.Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner);
                Debug.LogException(inner);
            }
        }
    }
}
