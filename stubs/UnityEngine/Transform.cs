// Stand-in for the Unity engine's hierarchy and placement (Transform, RectTransform); not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of an object, and its place in the hierarchy.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public int childCount => Children.Count;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>Moves it under another parent (null: to the root), keeping its world place if asked.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            EngineLoop.ChangeHierarchy(gameObject, () =>
            {
                _parent?.Children.Remove(this);
                _parent = newParent;
                newParent?.Children.Add(this);
            });
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Transform GetChild(int index) => Children[index];

        /// <summary>The descendant at that path of child names ("a/b/c"), active or not.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.Children.Find(c => c.name == part);
                if (current is null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator() => Children.ToArray().GetEnumerator();

        /// <summary>Moves it along its own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

        public void LookAt(Transform target) => LookAt(target.position);

        public void SetAsFirstSibling() => MoveSibling(0);

        public void SetAsLastSibling() => MoveSibling(-1);

        private void MoveSibling(int index)
        {
            // With no parent this does nothing, unlike Unity, where a root object is also
            // reordered among its scene's root objects.
            if (_parent is null)
            {
                return;
            }
            _parent.Children.Remove(this);
            _parent.Children.Insert(index < 0 ? _parent.Children.Count : index, this);
        }
    }

    /// <summary>
    /// The transform of a UI element; its anchored position is its local x and y, in screen pixels.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            // This is simply the local x and y, unlike Unity, where anchoredPosition is the
            // pivot's offset from the anchor reference point. The two agree only when the anchors
            // sit where the local origin is.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
