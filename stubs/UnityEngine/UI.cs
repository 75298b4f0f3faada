// Stand-in for Unity's uGUI components (plain: no drawing, no layout; setters fire their events as uGUI does).
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        internal bool Clickable { get { return interactable && enabled && go != null && go.IsLive; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// The event data is ignored, so a click with any pointer button counts; Unity's Button
        /// reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (Clickable) onClick.Invoke(); }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup == value) return;
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                if (value != null)
                {
                    value.toggles.Add(this);
                    if (on) TurnOffOthers();
                }
            }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value) TurnOffOthers();
                onValueChanged.Invoke(value);
            }
        }

        void TurnOffOthers()
        {
            if (toggleGroup == null) return;
            foreach (var t in toggleGroup.toggles.ToArray()) if (t != this && t.on) t.isOn = false;
        }

        /// <summary>
        /// The event data is ignored, so any pointer button toggles; Unity's Toggle reacts only to
        /// the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Clickable) return;
            if (on && toggleGroup != null && !toggleGroup.allowSwitchOff) return;
            isOn = !on;
        }

        internal override void AfterClone()
        {
            if (toggleGroup != null && !toggleGroup.toggles.Contains(this)) toggleGroup.toggles.Add(this);
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                value = value ?? "";
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (current == v) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public RectTransform content;
        Vector2 normalized = new Vector2(0f, 1f);

        public float verticalNormalizedPosition
        {
            get { return normalized.y; }
            set { Set(new Vector2(normalized.x, value)); }
        }
        public float horizontalNormalizedPosition
        {
            get { return normalized.x; }
            set { Set(new Vector2(value, normalized.y)); }
        }
        /// <summary>
        /// Stores the value as given; Unity's ScrollRect computes the normalized position from the
        /// content and viewport bounds and moves the content to match.
        /// </summary>
        void Set(Vector2 v)
        {
            if (v.x == normalized.x && v.y == normalized.y) return;
            normalized = v;
            onValueChanged.Invoke(v);
        }
    }
}
