// Stand-in for Unity's Component, Behaviour and MonoBehaviour (plain: callbacks found by reflection,
// driven by the simulated frame loop of Engine), plus the yield instructions coroutines use.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.tf; } }
        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken, enableCalled, started;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go != null && go.IsLive && awoken)
                {
                    if (value && !enableCalled) { enableCalled = true; Engine.Callback(this, "OnEnable"); }
                    else if (!value && enableCalled) { enableCalled = false; Engine.Callback(this, "OnDisable"); }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutine(routine); }
        /// <summary>
        /// Stops every coroutine running this enumerator, whichever behaviour started it; Unity
        /// stops only the ones running on this behaviour.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.ToArray()) if (c.routine == routine) Engine.StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.ToArray()) if (c.owner == this) Engine.StopCoroutine(c);
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingOn;
        internal Coroutine child;
        internal float resumeAt;
        internal int lastStepFrame;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame;
        public bool isDone { get { return Time.frameCount >= doneFrame; } }
    }
}
