// Stand-in for Unity's UnityEngine.Events (plain: listener lists; a throwing listener is logged and the rest still run;
// in a clone, a listener on an object of the cloned tree calls the clone's object, as persistent listeners do).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy(Dictionary<Object, Object> map);
        internal static T Remap<T>(T call, Dictionary<Object, Object> map) where T : Delegate
        {
            return call.Target is Object o && map.TryGetValue(o, out var n) ? (T)Delegate.CreateDelegate(typeof(T), n, call.Method) : call;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            // Unity's Invoke lets a listener's exception propagate and skips the listeners after
            // it.
            foreach (var l in listeners.ToArray()) { try { l(); } catch (Exception e) { Engine.LogException(e); } }
        }
        internal override UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)MemberwiseClone();
            // Listeners added by AddListener stay in the copy here, whereas a Unity clone gets
            // only the serialized persistent listeners and no runtime ones.
            copy.listeners = listeners.ConvertAll(l => Remap(l, map));
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray()) { try { l(arg0); } catch (Exception e) { Engine.LogException(e); } }
        }
        internal override UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = listeners.ConvertAll(l => Remap(l, map));
            return copy;
        }
    }
}
