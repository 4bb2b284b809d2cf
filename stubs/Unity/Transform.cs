// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. A child's world position is its
// parent's world position plus its local position; scale does not move children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (p != null && p.gameObject.isPrefab) Engine.MarkPrefab(gameObject);
            if (worldPositionStays) position = world;
            if (was && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
            if (!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
        }

        public void Translate(Vector3 v) => localPosition += v;

        /// <summary>A UI object's transform is a RectTransform, which takes the plain one's place.</summary>
        internal RectTransform ToRect()
        {
            var r = new RectTransform { localPosition = localPosition, localScale = localScale };
            r.gameObject = gameObject;
            gameObject.components[0] = r;
            r.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = r;
            foreach (var c in children) { r.children.Add(c); c.parentTransform = r; }
            return r;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var t = this is RectTransform ? new RectTransform() : new Transform();
            t.gameObject = owner;
            t.localPosition = localPosition;
            t.localScale = localScale;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// The anchored position is just the local x and y here, unlike Unity, where it is measured
        /// from the anchor reference point and so can differ from localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
