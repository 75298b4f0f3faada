/*
 * Forwards uGUI pointer click, down and up events on its GameObject to optional callbacks that
 * receive that GameObject. Get returns the existing listener or adds one, so repeated Get calls on
 * one object share a single listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// uGUI 上的点击监听: 按下/抬起/点击时回调 onDown/onUp/onClick
public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void ButtonCallback(GameObject go);

    public ButtonCallback onClick;
    public ButtonCallback onDown;
    public ButtonCallback onUp;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An unset callback is skipped, so only the events a caller subscribed to do anything.
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
