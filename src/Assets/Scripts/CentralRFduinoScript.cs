using UnityEngine;                                  // Needed for MonoBehaviour


public class CentralRFduinoScript : MonoBehaviour
{
}
