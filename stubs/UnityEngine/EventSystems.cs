// Stand-in for Unity's UnityEngine.EventSystems (plain: the host sends pointer events with EventSystem.Click/PointerDown/PointerUp).
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is ignored in this stub, whereas Unity's BaseEventData keeps
        /// it to reach the current input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public Vector2 position;
        public InputButton button;
        public GameObject pointerPress;
        public PointerEventData() : base(null) { }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : Behaviour
    {
        /// <summary>Host API: a click on go (OnPointerClick of every component implementing IPointerClickHandler).</summary>
        public static void Click(GameObject go) { Send<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e)); }
        /// <summary>Host API: a pointer press on go.</summary>
        public static void PointerDown(GameObject go) { Send<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e)); }
        /// <summary>Host API: a pointer release on go.</summary>
        public static void PointerUp(GameObject go) { Send<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e)); }

        static void Send<T>(GameObject go, Action<T, PointerEventData> call)
        {
            if (go == null || !go.IsLive) return;
            var data = new PointerEventData { position = Input.mousePosition, pointerPress = go };
            foreach (var handler in go.GetComponents<T>())
            {
                if (handler is Behaviour b && !b.enabled) continue;
                try { call(handler, data); } catch (Exception e) { Engine.LogException(e); }
            }
        }
    }
}
