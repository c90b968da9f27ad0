// Stand-in for the Unity engine's scene object (UnityEngine.GameObject); not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: a transform, a tag, an active flag and components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        internal bool IsLive;
        internal PrefabNode Source;
        private Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>A new, active object in the scene.</summary>
        public GameObject(string name) : this(name, false)
        {
            EngineLoop.Register(this);
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            _transform = rectTransform ? new RectTransform() : new Transform();
            _transform.gameObject = this;
            Components.Add(_transform);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform => _transform;

        public GameObject gameObject => this;

        public bool activeSelf => ActiveSelf;

        public bool activeInHierarchy =>
            IsLive && !Destroyed && ActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activates or deactivates it, sending Awake/OnEnable/OnDisable where that changes.</summary>
        public void SetActive(bool value)
        {
            if (ActiveSelf != value)
            {
                EngineLoop.ChangeHierarchy(this, () => ActiveSelf = value);
            }
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The component on this object or the first one found below it.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>Adds a component; on a live, active object its Awake and OnEnable run at once.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = AddComponentQuietly(type);
            if (activeInHierarchy)
            {
                EngineLoop.Wake(c);
            }
            return c;
        }

        internal Component AddComponentQuietly(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Components.Add(c);
            return c;
        }

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name) =>
            EngineLoop.Objects.Find(go => go.activeInHierarchy && go.name == name);

        /// <summary>The first active object with that tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            EngineLoop.Objects.Find(go => go.activeInHierarchy && go.tag == tag);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }
}
