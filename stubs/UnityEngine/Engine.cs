// Stand-in for Unity's player loop (plain: a frame loop on simulated time, driven by the host).
// Holds the scene, calls the script callbacks by reflection, runs coroutines and invokes, logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> posted = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static double time;
        internal static int frameCount;
        static long fixedSteps;
        static bool shutDown;
        internal static string streamingAssets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        internal static string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string persistentData = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");

        /// <summary>Simulated seconds per frame.</summary>
        public static float FrameTime = 0.02f;
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every Debug.Log/LogWarning/LogError/print/exception line, in order.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static event Action<string> LogWritten;
        public static bool EchoToConsole = true;

        /// <summary>A new empty scene (the previous one quits first); clears every static state of the stand-in.</summary>
        public static void Reset(string streamingAssetsPath, string resourcesPath, string persistentDataPath)
        {
            Shutdown();
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            lock (posted) posted.Clear();
            lock (Logs) Logs.Clear();
            streamingAssets = streamingAssetsPath; resources = resourcesPath; persistentData = persistentDataPath;
            time = 0; frameCount = 0; fixedSteps = 0; shutDown = false; QuitRequested = false;
            Resources.ResetState(); PlayerPrefs.ResetState(); Input.ResetState(); GUI.Labels.Clear();
            Camera.ResetState(); LayerMask.ResetState(); Microphone.ResetState(); RenderTexture.active = null;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            BluetoothLEHardwareInterface.ResetState();
        }

        /// <summary>Runs an action on the main loop at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action) { lock (posted) posted.Add(action); }

        /// <summary>Frames until that much simulated time has passed (stops early when QuitRequested).</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds;
            while (time < end - 1e-6 && !QuitRequested) Step();
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step()
        {
            frameCount++;
            Action[] actions;
            lock (posted) { actions = posted.ToArray(); posted.Clear(); }
            foreach (var a in actions) { try { a(); } catch (Exception e) { LogException(e); } }

            foreach (var b in behaviours.ToArray()) if (Runs(b) && !b.started) CallStart(b);
            while (fixedSteps * 0.02 <= time + 1e-6)
            {
                fixedSteps++;
                foreach (var b in behaviours.ToArray()) if (Runs(b) && b.started) Callback(b, "FixedUpdate");
            }
            Input.BeginFrame();
            foreach (var b in behaviours.ToArray())
            {
                if (Runs(b) && !b.started) CallStart(b);
                if (Runs(b)) Callback(b, "Update");
            }
            ResumeCoroutines(false);
            RunInvokes();
            foreach (var b in behaviours.ToArray()) if (Runs(b) && b.started) Callback(b, "LateUpdate");
            GUI.Labels.Clear();
            // OnGUI runs once per frame with no GUI event, so GUI code sees a single pass; Unity
            // calls OnGUI several times a frame, once per event such as layout and repaint.
            foreach (var b in behaviours.ToArray()) if (Runs(b) && b.started) Callback(b, "OnGUI");
            ResumeCoroutines(true);
            foreach (var p in pendingDestroy.ToArray())
                if (p.Value <= time + 1e-6) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
            time += (double)(decimal)FrameTime; // 0.02f counts as exactly 0.02
        }

        /// <summary>The app closes: OnApplicationQuit on every behaviour, then OnDisable/OnDestroy. Idempotent.</summary>
        public static void Shutdown()
        {
            if (shutDown) return;
            shutDown = true;
            foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.awoken) Callback(b, "OnApplicationQuit");
            foreach (var go in objects.ToArray()) if (go.tf.parentT == null) DestroyNow(go);
            coroutines.Clear(); invokes.Clear();
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabledFlag && b.awoken && b.go != null && b.go.IsLive; }

        static void CallStart(MonoBehaviour b)
        {
            b.started = true;
            if (Callback(b, "Start") is IEnumerator e) StartCoroutine(b, e);
        }

        // ---- logging ----
        internal static void Write(string line)
        {
            lock (Logs) Logs.Add(line);
            if (EchoToConsole) Console.WriteLine(line);
            LogWritten?.Invoke(line);
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Write("Exception: " + e.GetType().FullName + ": " + e.Message);
            var stack = e.StackTrace;
            // Only the first line of the stack trace is kept, while Unity's Debug.LogException
            // logs the whole trace.
            if (!string.IsNullOrEmpty(stack)) Write("  " + stack.Split('\n')[0].Trim());
        }

        // ---- reflection ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + paramCount;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out var cached)) return cached;
                MethodInfo found = null;
                for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                     && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) { found = m; break; }
                }
                methodCache[key] = found;
                return found;
            }
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                if (args.Length == 1 && args[0] == null && m.GetParameters()[0].ParameterType.IsValueType)
                    args = new[] { Activator.CreateInstance(m.GetParameters()[0].ParameterType) };
                return m.Invoke(target, args);
            }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static object Callback(Component target, string name)
        {
            var m = FindMethod(target.GetType(), name, 0);
            return m == null ? null : Call(target, m, new object[0]);
        }

        // ---- lifecycle ----
        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Callback(b, "Awake"); }
            if (b.enabledFlag && !b.enableCalled && !b.destroyed && b.go.IsLive) { b.enableCalled = true; Callback(b, "OnEnable"); }
        }

        static void Deactivate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (b is MonoBehaviour mb)
            {
                foreach (var co in coroutines.ToArray()) if (co.owner == mb) StopCoroutine(co);
                invokes.RemoveAll(i => i.owner == mb);
            }
            if (b.enableCalled) { b.enableCalled = false; Callback(b, "OnDisable"); }
        }

        /// <summary>After a change of activity or parent: Awake/OnEnable or OnDisable for whatever changed.</summary>
        internal static void Refresh(GameObject root)
        {
            bool live = root.IsLive;
            if (live != root.wasLive)
            {
                root.wasLive = live;
                foreach (var c in root.components.ToArray()) if (live) Activate(c); else Deactivate(c);
            }
            foreach (var child in root.tf.children.ToArray()) Refresh(child.go);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, double at) { pendingDestroy.Add(new KeyValuePair<Object, double>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.tf.parentT?.children.Remove(go.tf);
                go.tf.parentT = null;
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                Deactivate(c);
                if (c is Behaviour b && b.awoken) Callback(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Deactivate(c);
            foreach (var c in go.components.ToArray()) if (c is Behaviour b && b.awoken) Callback(c, "OnDestroy");
            foreach (var child in go.tf.children.ToArray()) DestroyTree(child.go);
            go.destroyed = true;
            go.wasLive = false;
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            objects.Remove(go);
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map);
            foreach (var pair in map) if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
            foreach (var pair in map) if (pair.Value is Component c) c.AfterClone();
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.tf.parentT = parent;
                parent.children.Add(root.tf);
                SetScene(root, parent.go.inScene);
            }
            else SetScene(root, true);
            if (place) root.tf.position = position;
            Refresh(root);
            return original is GameObject ? root : map[original];
        }

        static void SetScene(GameObject go, bool inScene)
        {
            go.inScene = inScene;
            foreach (var c in go.tf.children) SetScene(c.go, inScene);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, false);
            dst.components.Clear();
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.layer = src.layer;
            map[src] = dst;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                // ShallowCopy copies every field, serialized or not, and objects held in them stay
                // shared with the original unless RemapFields replaces them (Object references,
                // arrays, lists, UnityEvents); Unity's Instantiate copies only serialized fields
                // and duplicates the serializable objects in them.
                var nc = (Component)c.ShallowCopy();
                nc.go = dst;
                if (nc is Transform t) { t.children = new List<Transform>(); t.parentT = null; dst.tf = t; }
                if (nc is Behaviour b) { b.awoken = false; b.enableCalled = false; b.started = false; }
                if (nc is MonoBehaviour mb) behaviours.Add(mb);
                dst.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.tf.children)
            {
                var dc = CloneTree(child.go, map);
                dc.tf.parentT = dst.tf;
                dst.tf.children.Add(dc.tf);
            }
            return dst;
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v == null) continue;
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                    else if (v is Events.UnityEventBase ev) f.SetValue(c, ev.Copy(map));
                    else if (v is Array arr)
                    {
                        var na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
                        f.SetValue(c, na);
                    }
                    else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in (IList)v) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                        f.SetValue(c, nl);
                    }
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            StepCoroutine(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void StepCoroutine(Coroutine c)
        {
            c.lastStepFrame = frameCount;
            c.waitingOn = null; c.child = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                StopCoroutine(c);
                foreach (var p in coroutines.ToArray()) if (p.child == c && !p.done && p.owner.go.IsLive) StepCoroutine(p);
                return;
            }
            var y = c.routine.Current;
            c.waitingOn = y;
            if (y is WaitForSeconds w) c.resumeAt = (float)time + w.seconds;
            else if (y is IEnumerator e) c.child = StartCoroutine(c.owner, e);
            else if (y is Coroutine co) c.child = co;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || c.owner.go == null || !c.owner.go.IsLive) { StopCoroutine(c); continue; }
                if (Ready(c, endOfFrame)) StepCoroutine(c);
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            var y = c.waitingOn;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || frameCount <= c.lastStepFrame) return false; // at most one step per frame
            if (y is WaitForSeconds) return time + 1e-6 >= c.resumeAt;
            if (c.child != null) return c.child.done;
            if (y is AsyncOperation op) return op.isDone;
            return true; // null, numbers, WWW (already done): next frame
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > time + 1e-6) continue;
                if (i.owner.destroyed || !i.owner.go.IsLive) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m, new object[0]);
            }
        }
    }
}
