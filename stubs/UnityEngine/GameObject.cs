// Stand-in for Unity's GameObject (plain: no real engine behind it).
// Objects live in the simulated scene of Engine; a detached root (CreateDetached) plays a prefab.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool activeSelfFlag = true;
        internal bool inScene;
        internal bool wasLive;
        /// <summary>
        /// A plain field takes any int in this stub, while Unity's layer property accepts only 0 to
        /// 31 and reports an error otherwise.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            tf = new Transform();
            tf.go = this;
            components.Add(tf);
            Engine.objects.Add(this);
            wasLive = IsLive;
        }

        /// <summary>Host API: a root that is not in the scene (a prefab): no Awake, no Update, not found by Find,
        /// until it is instantiated. With a parent, the new object is made a child of that parent.</summary>
        public static GameObject CreateDetached(string name, Transform parent = null)
        {
            var go = new GameObject(name, false);
            if (parent != null) go.tf.SetParent(parent, false);
            return go;
        }

        internal bool IsLive { get { return inScene && !destroyed && activeInHierarchy; } }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && (tf.parentT == null || tf.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in tf.children)
            {
                var found = child.go.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tf;
            if (componentType == typeof(RectTransform))
            {
                if (tf is RectTransform) return tf;
                var rt = new RectTransform();
                tf.CopyTo(rt);
                components[components.IndexOf(tf)] = rt;
                tf = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            if (IsLive) Engine.Activate(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.IsLive || go.name != parts[parts.Length - 1]) continue;
                var t = go.tf; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentT;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok && rooted && t.parentT != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, true); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, false); }
        void SendMessage(string methodName, object value, bool noArg)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                var m = Engine.FindMethod(c.GetType(), methodName, noArg ? 0 : 1) ?? Engine.FindMethod(c.GetType(), methodName, noArg ? 1 : 0);
                if (m == null) continue;
                received = true;
                var args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
                Engine.Call(c, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
