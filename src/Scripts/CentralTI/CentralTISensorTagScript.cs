/*
 * Drives a screen for one Bluetooth LE peripheral that offers a temperature service and an
 * accelerometer service, all through BluetoothLEHardwareInterface callbacks. OnConnect connects to
 * the address shown, and the characteristic-discovery callback reveals each sensor panel once its
 * data characteristic appears. Toggling a sensor writes its config byte, and only after the write
 * callback confirms does it subscribe or unsubscribe the data characteristic. Incoming
 * notifications are decoded into the panel texts. The connection flags and mConnectedID are shared
 * state between these callbacks, and every write or subscribe uses mConnectedID, so it needs a
 * completed connect first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CentralTISensorTagScript : MonoBehaviour
{
    // <UUID, Description> pairs for reference.
    // <0xF000AA00-0451-4000-B000-000000000000, Temperature Service> 
    private string mTemperatureServiceUUID = FullUUID("AA00");
    // <0xF000AA01-0451-4000-B000-000000000000, Temperature Data> (R/-/N) 4 byte
    private string mTemperatureDataUUID = FullUUID("AA01");
    // <0xF000AA02-0451-4000-B000-000000000000, Temperature Config> (R/W/-)
    private string mTemperatureConfigUUID = FullUUID("AA02");
    // (00000000) Stop - (00000001) Run
    // <0xF000AA10-0451-4000-B000-000000000000, Accelerometer Service> 
    private string mAccelerometerServiceUUID = FullUUID("AA10");
    // <0xF000AA11-0451-4000-B000-000000000000, Accelerometer Data> (R/-/N) 3 byte
    private string mAccelerometerDataUUID = FullUUID("AA11");
    // <0xF000AA12-0451-4000-B000-000000000000, Accelerometer Config> (R/W/-)
    private string mAccelerometerConfigUUID = FullUUID("AA12");
    // (00000000) Off - (11000000) On	
    private bool mAccelerometerEnabled = false;

    /// <summary>
    /// True from the moment a connect request is issued until the Connected setter or the
    /// disconnect callback clears it; while true, OnConnect ignores presses.
    /// </summary>
    private bool mConnecting = false;
    /// <summary>
    /// Address reported by the connect callback; used as the target of every write and subscribe,
    /// and reset to null when Connected becomes false.
    /// </summary>
    private string mConnectedID = null;

    public Transform PanelCentral;

    public Text Name;
    public Text Address;
    public Text TextConnectButton;

    public GameObject PanelTemperature;
    public Text TextTemperatureEnable;
    public Text TextTemperatureAmbient;
    public Text TextTemperatureTarget;

    public GameObject PanelAccelerometer;
    public Text TextAccelerometerEnable;
    public Text TextAccelerometerX;
    public Text TextAccelerometerY;
    public Text TextAccelerometerZ;

    
	void Start ()
    {
    }

    private bool mTemperatureEnabled = false;
    private bool TemperatureEnabled
    {
        get
        {
            return mTemperatureEnabled;
        }
        set
        {
            // The backing flag changes only inside the innermost callback, so until the device
            // confirms, the getter still returns the old value and another toggle sends the same
            // request again.
            if (mTemperatureEnabled != value)
            {
                if (mTemperatureEnabled != true)
                {
                    // Writing 0x01 to the config characteristic starts the sensor; the
                    // subscription is made only after the write callback names the config
                    // characteristic.
                    SetCharacteristicValue(mTemperatureServiceUUID, mTemperatureConfigUUID, 0x01, (characteristicUUID) =>
                    {
                        if (IsEqual(characteristicUUID, mTemperatureConfigUUID))
                        {
                            BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(mConnectedID, mTemperatureServiceUUID, mTemperatureDataUUID, (deviceAddress, characteristic) =>
                            {
                                TextTemperatureEnable.text = "Disable";
                                mTemperatureEnabled = value;
                            },
                            OnCharacteristicNotification);
                        }
                    });
                }
                else
                {
                    // Stops the sensor with 0x00, then unsubscribes and resets the readings to
                    // placeholders once the unsubscribe completes.
                    SetCharacteristicValue(mTemperatureServiceUUID, mTemperatureConfigUUID, 0x00, (characteristicUUID) =>
                    {
                        if (IsEqual(characteristicUUID, mTemperatureConfigUUID))
                        {
                            BluetoothLEHardwareInterface.UnSubscribeCharacteristic(mConnectedID, mTemperatureServiceUUID, mTemperatureDataUUID, (characteristic) =>
                            {
                                TextTemperatureEnable.text = "Enable";
                                TextTemperatureAmbient.text = "...";
                                TextTemperatureTarget.text = "...";
                                mTemperatureEnabled = value;
                            });
                        }
                    });
                }
            }
        }
    }
    
    
    private bool AccelerometerEnabled
    {
        get
        {
            return mAccelerometerEnabled;
        }
        set
        {
            // Same two-stage pattern as the temperature toggle; the config byte here is 0xC0 to
            // turn on and 0x00 to turn off.
            if (mAccelerometerEnabled != value)
            {
                if (mAccelerometerEnabled != true)
                {
                    SetCharacteristicValue(mAccelerometerServiceUUID, mAccelerometerConfigUUID, 0xC0, (characteristicUUID) =>
                    {
                        if (IsEqual(characteristicUUID, mAccelerometerConfigUUID))
                        {
                            BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(mConnectedID, mAccelerometerServiceUUID, mAccelerometerDataUUID, (deviceAddress, characteristic) =>
                            {
                                TextAccelerometerEnable.text = "Disable";
                                mAccelerometerEnabled = value;
                            },
                            OnCharacteristicNotification);
                        }
                    });
                }
                else
                {
                    SetCharacteristicValue(mAccelerometerServiceUUID, mAccelerometerConfigUUID, 0x00, (characteristicUUID) =>
                    {
                        if (IsEqual(characteristicUUID, mAccelerometerConfigUUID))
                        {
                            BluetoothLEHardwareInterface.UnSubscribeCharacteristic(mConnectedID, mAccelerometerServiceUUID, mAccelerometerDataUUID, (characteristic) =>
                            {
                                TextAccelerometerEnable.text = "Enable";
                                TextAccelerometerX.text = "...";
                                TextAccelerometerY.text = "...";
                                TextAccelerometerZ.text = "...";
                                mAccelerometerEnabled = value;
                            });
                        }
                    });
                }
            }
        }
    }
    
    
    /// <summary>
    /// Copies the name and address from the chosen list button; setting Connected to false only
    /// updates the UI when the screen was left connected.
    /// </summary>
    public void Initialize(CentralPeripheralButtonScript device)
    {
        Connected = false;

        Name.text = device.TextName.text;
        Address.text = device.TextAddress.text;

        TextTemperatureAmbient.text = "...";
        TextTemperatureTarget.text = "...";

        TextAccelerometerX.text = "...";
        TextAccelerometerY.text = "...";
        TextAccelerometerZ.text = "...";
    }
    
    public void OnConnect()
    {
        // Presses during a pending connect are ignored.
        if (!mConnecting)
        {
            if (Connected)
            {
                Disconnect((address) => 
                {
                    Connected = false;
                });


            }
            else
            {
                // The busy indicator is cleared later by OnCharacteristicDiscovered or by the
                // disconnect callback, not here.
                BusyScript.IsBusy = true;

                // The address is read from the label filled in by Initialize.
                string deviceAddress = Address.text;

                BluetoothLEHardwareInterface.ConnectToPeripheral(deviceAddress, (address) => 
                {
                    mConnectedID = address;
                    Connected = true;
                },
                (address, serviceUUID) => { },
                (address, serviceUUID, characteristicUUID) => 
                {
                    OnCharacteristicDiscovered(address, serviceUUID, characteristicUUID);
                },
                (address) =>
                {
                    Connected = false;
                    mConnecting = false;
                    BusyScript.IsBusy = false;
                });

                // Set after the call returns; mConnecting is cleared when the connect callback
                // sets Connected to true.
                mConnecting = true;
            }
        }
    }

    /// <summary>
    /// When either sensor is on, this call only sends the stop requests and disconnectAction is not
    /// called; a later call made when both flags read false does the actual disconnect.
    /// </summary>
    private void Disconnect(Action<string> disconnectAction)
    {
        if (TemperatureEnabled == true || AccelerometerEnabled == true)
        {
            TemperatureEnabled = false;
            AccelerometerEnabled = false;
        }
        else
        {
            // The peripheral is addressed by the displayed address text, not by mConnectedID.
            BluetoothLEHardwareInterface.DisconnectPeripheral(Address.text, (address) => disconnectAction(address));
        }
    }

    private bool mConnected = false;
    private bool Connected
    {
        get
        {
            return mConnected;
        }
        set
        {
            // Only real changes act, so repeated assignments of the same value do nothing.
            if (mConnected != value)
            {
                mConnected = value;

                if (mConnected)
                {
                    TextConnectButton.text = "Disconnect";

                    // These assignments send stop requests only for a flag that is still true;
                    // otherwise they are no-ops.
                    TemperatureEnabled = false;
                    AccelerometerEnabled = false;
                    mConnecting = false;
                }
                else
                {
                    TextConnectButton.text = "Connect";

                    // Panels are hidden here and shown again only by OnCharacteristicDiscovered on
                    // the next connect.
                    PanelTemperature.SetActive(false);
                    PanelAccelerometer.SetActive(false);

                    mConnectedID = null;
                }
            }
        }
    }

    public void OnTemperatureEnable()
    {
        TemperatureEnabled = !TemperatureEnabled;
    }

    public void OnAccelerometerEnable()
    {
        AccelerometerEnabled = !AccelerometerEnabled;
    }

    /// <summary>
    /// Returns to PanelCentral, disconnecting first when connected; with a sensor still on, that
    /// disconnect step stops the sensor instead and the screen does not switch.
    /// </summary>
    public void OnBack()
    {
        if (Connected)
        {
            Disconnect((address) =>
            {
                Connected = false;
                BLETestScript.Show(PanelCentral);
            });
        }
        else
        {
            BLETestScript.Show(PanelCentral);
        }
    }

    /// <summary>
    /// Takes the signed 16-bit raw reading at bytes 0-1, scales it, applies second-order correction
    /// polynomials in the ambient temperature's offset from 298.15 K, and inverts a fourth-power
    /// relation to get the object temperature.
    /// </summary>
    private float CalculateTargetTemperature(byte[] bytes, float ambientTemperature)
    {
        int rawObjT = ConvertUInt8sToInt16(bytes, 0x00);
        float fTdie = (float)Convert.ToDouble(rawObjT) * 1.5625E-07f;
        // Ambient temperature converted from Celsius to Kelvin; every correction term uses its
        // distance from Tref.
        float fTdieT = (ambientTemperature + 273.15f);

        float S0 = 5.593E-14f;	// Calibration factor
        float a1 = 1.75E-03f;
        float a2 = -1.678E-05f;
        float b0 = -2.94E-05f;
        float b1 = -5.7E-07f;
        float b2 = 4.63E-09f;
        float c2 = 13.4f;
        float Tref = 298.15f;
        float S = S0 * (1f + a1 * (fTdieT - Tref) + a2 * Mathf.Pow((fTdieT - Tref), 2f));
        float Vos = b0 + b1 * (fTdieT - Tref) + b2 * Mathf.Pow((fTdieT - Tref), 2f);
        float fObj = (fTdie - Vos) + c2 * Mathf.Pow((fTdie - Vos), 2f);

        // Fourth root of (Tdie^4 + fObj/S) yields kelvin, converted back to Celsius on return.
        float Tobj = Mathf.Pow(Mathf.Pow(fTdieT, 4f) + fObj / S, 0.25f);

        return Tobj - 273.15f;
    }
    
    /// <summary>
    /// Unsigned little-endian value at bytes 2-3 divided by 128; for example bytes 0x00, 0x0C give
    /// 0x0C00 = 3072, and 3072 / 128 = 24.0.
    /// </summary>
    private float CalculateAmbientTemperature(byte[] bytes)
    {
        return (float)ConvertUInt8sToUInt16(bytes, 0x02) / 128f;
    }
    
    private void SendByte(string serviceUUID, string characteristicUUID, byte value, Action<string> action)
    {
        // ideally we'd check everything, wait for success callback about setting the notification then write the value
        BluetoothLEHardwareInterface.Log(string.Format("Sending: {0}", value));
        byte[] data = new byte[] { value };
        // A write with response is requested only when a callback is supplied, so passing null
        // performs a write without response and no confirmation arrives.
        BluetoothLEHardwareInterface.WriteCharacteristic(mConnectedID, serviceUUID, characteristicUUID, data, data.Length, action != null, action);
    }

    private void SetCharacteristicValue(string serviceUUID, string characteristicUUID, byte value, Action<string> action)
    {
        SendByte(serviceUUID, characteristicUUID, value, action);
    }

    private int ConvertUInt8ToInt(byte[] data, int offset)
    {
        // Reads the byte as unsigned, giving 0 to 255.
        return (int)(data[offset]);
    }

    private int ConvertUInt8sToUInt16(byte[] bytes, int offset)
    {
        // Little-endian: the byte at offset is low, offset+1 is high; 0x34, 0x12 gives 0x1234 =
        // 4660.
        return (int)((bytes[offset + 1] << 8) + bytes[offset]);
    }

    // This is a static way to get the 16bits value from 2 8bits array
    // Actual format is depending on the service so the function is appropriately named in the following scripts
    private int ConvertUInt8sToInt16(byte[] bytes, int offset)
    {
        // The cast to short reinterprets values above 32767 as negative; 0xFF, 0xFF gives 65535,
        // which becomes -1.
        return (int)(short)((bytes[offset + 1] << 8) + bytes[offset]);
    }

    /// <summary>
    /// Accepts either a 4-character short form or a full UUID on each side, expanding short forms
    /// so both can be compared; the comparison ignores case.
    /// </summary>
    private bool IsEqual(string uuid1, string uuid2)
    {
        if (uuid1.Length == 4)
        {
            uuid1 = FullUUID(uuid1);
        }
        
        if (uuid2.Length == 4)
        {
            uuid2 = FullUUID(uuid2);
        }

        return uuid1.ToUpper().CompareTo(uuid2.ToUpper()) == 0;
    }

    private static string FullUUID(string uuid)
    {
        // Inserts the 4-character short form into the fixed base, so "AA01" becomes
        // "F000AA01-0451-4000-B000-000000000000".
        return "F000" + uuid + "-0451-4000-B000-000000000000";
    }

    private void OnCharacteristicNotification(string deviceAddress, string characteristicUUID, byte[] data)
    {
        // Notifications from any other address are ignored.
        if (deviceAddress.CompareTo(Address.text) == 0)
        {
            if (IsEqual(characteristicUUID, mTemperatureDataUUID))
            {
                // Packets shorter than the 4 bytes the decoders index are dropped rather than read
                // out of range.
                if (data.Length >= 4)
                {
                    float ambientTemperature = CalculateAmbientTemperature(data);
                    float targetTemperature = CalculateTargetTemperature(data, ambientTemperature);
                    TextTemperatureAmbient.text = ambientTemperature.ToString();
                    TextTemperatureTarget.text = targetTemperature.ToString();
                }
            }
            else if (IsEqual(characteristicUUID, mAccelerometerDataUUID))
            {
                if (data.Length >= 3)
                {
                    // Each axis is one unsigned byte, so the displayed values range from 0 to 255.
                    float x = ConvertUInt8ToInt(data, 0);
                    float y = ConvertUInt8ToInt(data, 1);
                    float z = ConvertUInt8ToInt(data, 2);
                    TextAccelerometerX.text = x.ToString();
                    TextAccelerometerY.text = y.ToString();
                    TextAccelerometerZ.text = z.ToString();
                }
            }
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// Fired once per discovered characteristic; only the two data characteristics matter, and
    /// finding either one both shows its panel and clears the busy indicator.
    /// </summary>
    private void OnCharacteristicDiscovered(string deviceAddress, string serviceUUID, string characteristicUUID)
    {
        if (IsEqual(serviceUUID, mTemperatureServiceUUID))
        {
            if (IsEqual(characteristicUUID, mTemperatureDataUUID))
            {
                PanelTemperature.SetActive(true);
                BusyScript.IsBusy = false;
            }
        }
        else if (IsEqual(serviceUUID, mAccelerometerServiceUUID))
        {
            if (IsEqual(characteristicUUID, mAccelerometerDataUUID))
            {
                PanelAccelerometer.SetActive(true);
                BusyScript.IsBusy = false;
            }
        }
    }
}
