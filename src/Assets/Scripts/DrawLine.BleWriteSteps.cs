/*
 * Sends the arm's x, y and z positions to servos 1, 2 and 3 as chained BLE writes. Each write
 * passes the next step as its completion callback, so the shared Packet is rebuilt at each step
 * and the servo order holds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Threading;

public partial class DrawLine : MonoBehaviour
{
    private sealed partial class BleWriteContext
    {
        internal void SendServo1AxisX(string response)
        {
            // Blocks the calling thread for 10 ms before the packet is built.
            Thread.Sleep(10);
            // The cast to int truncates the axis value, so 12.7 becomes 12.
            Packet = Owner.usbCom.HexToByte(Owner.usbCom.SendServo(1, (int)Owner.armPosition.x, 200, new byte[2]));
            BluetoothLEHardwareInterface.WriteCharacteristic(Owner.deviceAddress, Owner.serviceUuid, Owner.characteristicUuid, Packet, Packet.Length, true, SendServo2AxisY);
        }
        internal void SendServo2AxisY(string response)
        {
            Packet = Owner.usbCom.HexToByte(Owner.usbCom.SendServo(2, (int)Owner.armPosition.y, 200, new byte[2]));
            Thread.Sleep(10);
            BluetoothLEHardwareInterface.WriteCharacteristic(Owner.deviceAddress, Owner.serviceUuid, Owner.characteristicUuid, Packet, Packet.Length, true, SendServo3AxisZ);
        }
        internal void SendServo3AxisZ(string response)
        {
            Packet = Owner.usbCom.HexToByte(Owner.usbCom.SendServo(3, (int)Owner.armPosition.z, 200, new byte[2]));
            Thread.Sleep(10);
            // A null callback ends the chain after servo 3.
            BluetoothLEHardwareInterface.WriteCharacteristic(Owner.deviceAddress, Owner.serviceUuid, Owner.characteristicUuid, Packet, Packet.Length, true, null);
        }
    }
}
