// Stand-in for Unity's Transform and RectTransform: parent, children, sibling order, path
// search, and positions, rotations and scales kept as plain values (no rendering).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 position
        {
            // The world position is only the sum of the ancestors' local positions, whereas Unity
            // also applies each parent's rotation and scale.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }
        /// <summary>
        /// Rotation is only the local one, whereas Unity composes it with the parents' rotations.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
        /// <summary>
        /// The local scale is returned as is, whereas Unity multiplies in the parents' scales.
        /// </summary>
        public Vector3 lossyScale { get { return localScale; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public bool hasChanged { get; set; }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// The local position is kept whatever worldPositionStays is, so the world position moves
        /// with the new parent, whereas Unity keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            bool was = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentValue = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (p != null && p.gameObject.isAsset != gameObject.isAsset) Engine.SetAsset(gameObject, p.gameObject.isAsset);
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
        }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }

        // A child that a blank object lacks is created blank: the prefab would have held it; not so
        // in an object whose content the host built in full (Engine.Complete).
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform c = t.children.FirstOrDefault(x => x.name == part && !x.destroyed);
                if (c == null)
                {
                    if (t.gameObject.complete) return null;
                    c = Engine.Blank(part, t).transform;
                }
                t = c;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        internal Transform Search(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(x => x.name == part && !x.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform GetChild(int index)
        {
            while (children.Count <= index) Engine.Blank("Child" + children.Count, this);
            return children[index];
        }
        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int i)
        {
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Mathf.Clamp(i, 0, parentValue.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
        public void LookAt(Vector3 target, Vector3 up) { rotation = Quaternion.LookRotation(target - position, up); }
        public void Translate(Vector3 v) { localPosition += v; }
        public void Rotate(Vector3 e) { eulerAngles += e; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get; set; }
        public Vector3 anchoredPosition3D { get { return anchoredPosition; } set { anchoredPosition = value; } }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
        /// <summary>
        /// This does nothing here, whereas Unity sets the anchors, position and size from the given
        /// edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) { }
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            Vector3 p = position;
            corners[0] = p + new Vector3(r.xMin, r.yMin); corners[1] = p + new Vector3(r.xMin, r.yMax);
            corners[2] = p + new Vector3(r.xMax, r.yMax); corners[3] = p + new Vector3(r.xMax, r.yMin);
        }
    }
}
