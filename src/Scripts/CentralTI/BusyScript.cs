/*
 * Static IsBusy shows, hides and reads PanelBusy of the last BusyScript that ran Awake; with none,
 * reading gives false and setting does nothing.
 */
using UnityEngine;

public class BusyScript : MonoBehaviour
{
    public GameObject PanelBusy;

    private static BusyScript _instance;

    // shows the busy panel while connecting
    public static bool IsBusy
    {
        get
        {
            return _instance != null && _instance.PanelBusy.activeSelf;
        }
        set
        {
            if (_instance != null)
            {
                _instance.PanelBusy.SetActive(value);
            }
        }
    }

    void Awake()
    {
        _instance = this;
    }
}
