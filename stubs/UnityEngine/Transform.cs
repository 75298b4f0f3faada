// Stand-in for Unity's Transform and RectTransform (plain: a parent/child tree; world position is
// parent.position + localPosition, no rotation or scale applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Vector3 eulerAngles
        {
            get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
        }
        /// <summary>
        /// Gets and sets only the local rotation, with no parent rotation combined; in Unity this
        /// property is the world rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        /// <summary>
        /// Changes localEulerAngles only and leaves localRotation and rotation as they were, while
        /// Unity's Rotate turns the transform's rotation.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentT) return;
            for (var p = parent; p != null; p = p.parentT) if (p == this) return;
            Vector3 world = position, worldEuler = eulerAngles;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays) { position = world; eulerAngles = worldEuler; }
            if (parent != null) SetInScene(this, parent.go.inScene);
            Engine.Refresh(go);
        }
        static void SetInScene(Transform t, bool value)
        {
            t.go.inScene = value;
            foreach (var c in t.children) SetInScene(c, value);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            var list = parentT.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void CopyTo(Transform t)
        {
            t.go = go; t.parentT = parentT; t.children.AddRange(children);
            t.localPosition = localPosition; t.localScale = localScale;
            t.localEulerAngles = localEulerAngles; t.localRotation = localRotation;
            foreach (var c in children) c.parentT = t;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}
