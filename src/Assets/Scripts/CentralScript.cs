/*
 * Lists nearby Bluetooth LE peripherals as buttons in a scroll panel and lets the user toggle
 * scanning or go back. OnScan alternates between starting a scan, which first clears old buttons,
 * and stopping it, tracking state in bIsScanning and the button label. Each reported address gets
 * one button, remembered in dictPeriphButtons and given the RFduino and SensorTag panel
 * references. OnBack clears the list, stops a running scan, then de-initializes and shows the
 * type-selection panel from the completion callback.
 */
using System.Collections.Generic;                   // Needed for Dictionary<TKey, TValue>
using UnityEngine;                                  // Needed for MonoBehaviour and Transform and GameObject
using UnityEngine.UI;


public class CentralScript : MonoBehaviour 
{
  /*
   * VARIABLES
   */


  public Transform PanelTypeSelection;
  public Transform PanelScrollContents;

  public CentralRFduinoScript PanelCentralRFduino;
  public CentralTISensorTagScript PanelCentralTISensorTag;

  public GameObject CentralPeripheralButtonPrefab;

  public Text TextScanButton;



  /// <summary>
  /// Keyed by peripheral address; created lazily on the first button and emptied, not nulled, by
  /// RemovePeripheralButtons.
  /// </summary>
  private Dictionary<string, CentralPeripheralButtonScript> dictPeriphButtons;

  bool bIsScanning = false;



  /*
   * FUNCTION: Initialization
   */
  public void Initialize()
  {
    BluetoothLEHardwareInterface.Initialize(true, false, () => { }, (error) => { });
  }


  void Start()
  {
  }


  void Update()
  {
  }



  /*
   * DELEGATE CALLBACKS for scanning 'BluetoothLEHardwareInterface.ScanForPeripheralsWithServices'
   */
  private void OnPeripheralFound(string address, string name)
  {
    // Argument order flips here: name first, then address.
    CreateCentralPeripheralButton(name, address);
  }


  private void OnPeripheralAdvertisingData(string address, string name, int rssi, byte[] advertisingInfo)
  {
    if (advertisingInfo != null)
    {
      BluetoothLEHardwareInterface.Log(string.Format("Device: {0} RSSI: {1} Data Length: {2} Bytes: {3}", name, rssi, advertisingInfo.Length, BytesToHexString(advertisingInfo)));
    }
  }



  /*
   * FUNCTION: Peripheral buttons
   */
  private void CreateCentralPeripheralButton(string name, string address)
  {
    if (dictPeriphButtons == null) { dictPeriphButtons = new Dictionary<string, CentralPeripheralButtonScript>(); }
    // A repeated address skips instantiation, so the first reported name stays on its button.
    if (dictPeriphButtons.ContainsKey(address) == false)
    {
      GameObject buttonObject = Instantiate(CentralPeripheralButtonPrefab);
      CentralPeripheralButtonScript button = buttonObject.GetComponent<CentralPeripheralButtonScript>();
      button.TextName.text = name;
      button.TextAddress.text = address;
      button.PanelCentralRFduino = PanelCentralRFduino;
      button.PanelCentralTISensorTag = PanelCentralTISensorTag;
      buttonObject.transform.SetParent(PanelScrollContents);
      // SetParent keeps world scale by default, so the local scale is reset to one after
      // reparenting.
      buttonObject.transform.localScale = new Vector3(1f, 1f, 1f);
      dictPeriphButtons[address] = button;
    }
  }


  private void RemovePeripheralButtons()
  {
    // Unity's Destroy is deferred to the end of the frame, so childCount stays fixed during the
    // loop and indexing by i reaches every child.
    for (int i = 0; i < PanelScrollContents.childCount; i++)
    {
      GameObject child = PanelScrollContents.GetChild(i).gameObject;
      Destroy(child);
    }

    if (dictPeriphButtons != null) { dictPeriphButtons.Clear(); }
  }



  /*
   * FUNCTION: Scanning
   */
  public void OnScan()
  {
    if (bIsScanning)
    {
      BluetoothLEHardwareInterface.StopScan();
      TextScanButton.text = "Start Scan";
      bIsScanning = false;
    }
    else
    {
      RemovePeripheralButtons();

      BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, OnPeripheralFound, OnPeripheralAdvertisingData);

      TextScanButton.text = "Stop Scan";
      bIsScanning = true;
    }
  }



  /*
   * FUNCTION: Others
   */
  public void OnBack()
  {
    RemovePeripheralButtons();
    // Calling OnScan while scanning takes its stop branch, so the scan ends before
    // de-initialization.
    if (bIsScanning) { OnScan(); }
    BluetoothLEHardwareInterface.DeInitialize(() => { BLETestScript.Show(PanelTypeSelection); });
  }


  protected string BytesToHexString(byte[] bytes)
  {
    string result = string.Empty;
    foreach (byte b in bytes)
    {
      // "X2" gives two uppercase hex digits per byte, e.g. 10 becomes "0A"; an empty array returns
      // an empty string.
      result += b.ToString("X2");
    }
    return result;
  }
}
