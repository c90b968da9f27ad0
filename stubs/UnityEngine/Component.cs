// Stand-in for the Unity engine's component types (Component, Behaviour, MonoBehaviour); not the real engine.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal bool Awoken;
        internal bool Started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    /// <summary>
    /// A script: the engine sends it Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
    /// OnTriggerEnter, OnDisable and OnDestroy; it runs coroutines and invokes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now, then on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            EngineLoop.Coroutines.Add(c);
            c.MoveNext();
            return c;
        }

        /// <summary>Calls the named method of this script after that many (scaled) seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.Invokes.Add(new EngineLoop.PendingInvoke { Target = this, Method = methodName, Time = time });
        }

        public static void print(object message) => Debug.Log(message);
    }
}
