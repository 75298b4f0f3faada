// The servo player's part of the scene: the ServoItem prefab's slider calls ServoItem.OnSlider, as its OnValueChanged set in the editor does.
using UnityEngine;

public class ServoSliderHook : MonoBehaviour
{
    void Awake()
    {
        ServoItem item = GetComponent<ServoItem>();
        item.slider.onValueChanged.AddListener(value => item.OnSlider());
    }
}
