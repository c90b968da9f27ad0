// Stand-in for PurePool's GameObjectPool (not the real library).
using System.Collections.Generic;
using UnityEngine;

namespace Umbrace.Unity.PurePool
{
    /// <summary>
    /// Copies of one source object, handed out and taken back for reuse.
    /// </summary>
    public class GameObjectPool
    {
        private readonly GameObjectPoolSettings _settings;
        private readonly GameObject _parent;
        private readonly Stack<GameObject> _kept = new Stack<GameObject>();

        /// <summary>
        /// Makes the pool; with InitialiseOnStart, InitialSize objects are made at once and
        /// deactivated.
        /// </summary>
        internal GameObjectPool(GameObjectPoolSettings settings, GameObject parent)
        {
            _settings = settings;
            _parent = parent;
            if (settings.InitialiseOnStart)
            {
                for (int i = 0; i < settings.InitialSize; i++)
                {
                    GameObject go = Object.Instantiate(settings.Source, parent.transform);
                    go.SetActive(false);
                    _kept.Push(go);
                }
            }
        }

        /// <summary>
        /// Hands out a kept object, or a new copy under the parent, placed and activated.
        /// </summary>
        public GameObject Acquire(Vector3 position, Quaternion rotation)
        {
            GameObject go = _kept.Count > 0
                ? _kept.Pop()
                : Object.Instantiate(_settings.Source, _parent.transform);
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Takes an object back: deactivated and kept for reuse, or destroyed when MaximumSize
        /// objects are already kept.
        /// </summary>
        public void Release(GameObject go)
        {
            if (_kept.Count >= _settings.MaximumSize)
            {
                Object.Destroy(go);
                return;
            }
            go.SetActive(false);
            _kept.Push(go);
        }
    }
}
