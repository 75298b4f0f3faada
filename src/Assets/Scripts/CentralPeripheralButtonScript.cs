using UnityEngine;                                  // Needed for MonoBehaviour
using UnityEngine.UI;


public class CentralPeripheralButtonScript : MonoBehaviour
{
  /*
   * VARIABLES
   */


  public Text TextName;
  public Text TextAddress;

  public CentralRFduinoScript PanelCentralRFduino;
  public CentralTISensorTagScript PanelCentralTISensorTag;



  /*
   * FUNCTION: the button's OnClick opens the panel for the peripheral
   */
  public void OnPeripheralClick()
  {
    if (TextName.text.Contains("SensorTag"))
    {
      PanelCentralTISensorTag.Initialize(this);
      BLETestScript.Show(PanelCentralTISensorTag.transform);
    }
  }
}
