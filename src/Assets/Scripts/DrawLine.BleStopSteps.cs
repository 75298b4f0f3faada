/*
 * Sends sequences of servo commands to a Bluetooth LE device for DrawLine, with one step per
 * method of the nested BleStopContext. Each step asks owner.usbCom.SendServo for a command string.
 * It builds that string from a servo number, one truncated coordinate of owner.armPosition, a
 * signed time value and a fresh byte array. HexToByte converts the string into the shared payload
 * field, the thread pauses, and payload is written to the owner's device address, service and
 * characteristic. A write names either another step as its completion callback, so steps run one
 * after another as writes finish, or null, which ends that sequence.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class DrawLine : MonoBehaviour
{
	private sealed partial class BleStopContext
	{
		/// <summary>
		/// Final step: it passes a null callback, so nothing follows this write. The payload is
		/// built before the 70 ms pause, so the command uses armPosition as it was when the step
		/// began.
		/// </summary>
		internal void SendServo1AxisZTimeMinus125(string reply) {
			// The (int) cast truncates toward zero, so a z of 12.7 sends 12 and a z of -3.9 sends
			// -3.
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.z, -125, new byte[2]));
			Thread.Sleep(70);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Two-write sequence: servo 1 gets y with time 25, and after a 109 ms pause the write's
		/// callback runs SendServo2AxisZTime115, which sends servo 2 the z coordinate and then
		/// stops.
		/// </summary>
		internal void SendServo1AxisYTime25(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, 25, new byte[7]));
			Thread.Sleep(109);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo2AxisZTime115);
		}

		/// <summary>
		/// Starts a three-write sequence: this step (servo 0, x), then SendServo7AxisYTime66 (servo
		/// 7, y), then SendServo5AxisZTimeMinus178 (servo 5, z), which ends it. The thread pauses
		/// add up to 10 + 10 + 75 = 95 ms, on top of the time each write takes to complete.
		/// </summary>
		internal void SendServo0AxisXTimeMinus99(string reply) {
			// This pause comes before payload is built, so the x read on the next line is the
			// value after the 10 ms wait, unlike steps that build first and sleep afterwards.
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -99, new byte[6]));
			// The true flag is handed to the plugin's write call with the data. The steps in one
			// sequence do not all use the same flag: the next step passes false.
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo7AxisYTime66);
		}

		/// <summary>
		/// Ends at the same final step as SendServo1AxisYTime25 and differs from it only in time
		/// value (63 instead of 25), pause (56 ms instead of 109) and array length.
		/// </summary>
		internal void SendServo1AxisYTime63(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, 63, new byte[4]));
			Thread.Sleep(56);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo2AxisZTime115);
		}

		/// <summary>
		/// Final step for servo 6 with the z coordinate. It writes with the true flag and no
		/// follow-up.
		/// </summary>
		internal void SendServo6AxisZTime96(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.z, 96, new byte[3]));
			Thread.Sleep(115);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Its callback, SendServo1AxisYTimeMinus4, addresses servo 1 again, so the same servo is
		/// sent x with time 105 and then y with time -4.
		/// </summary>
		internal void SendServo1AxisXTime105(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 105, new byte[4]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo1AxisYTimeMinus4);
		}

		internal void SendServo0AxisXTimeMinus64(string reply) {
			Thread.Sleep(6);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -64, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo3AxisYTimeMinus40);
		}

		/// <summary>
		/// Middle step of the sequence started by SendServo0AxisXTimeMinus99. It builds from y
		/// first and then pauses 10 ms before the write that hands off to
		/// SendServo5AxisZTimeMinus178.
		/// </summary>
		internal void SendServo7AxisYTime66(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, 66, new byte[8]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisZTimeMinus178);
		}

		/// <summary>
		/// The 113 ms pause runs before the x coordinate is read, so the command reflects any
		/// change to armPosition made during the wait.
		/// </summary>
		internal void SendServo0AxisXTime105(string reply) {
			Thread.Sleep(113);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, 105, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo5AxisYTimeMinus57);
		}

		/// <summary>
		/// Hands off to SendServo3AxisZTime200, so servo 7 is sent y with time -199 and servo 3 is
		/// then sent z with time 200.
		/// </summary>
		internal void SendServo7AxisYTimeMinus199(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, -199, new byte[6]));
			Thread.Sleep(125);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo3AxisZTime200);
		}

		internal void SendServo0AxisXTimeMinus69(string reply) {
			Thread.Sleep(105);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -69, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo6AxisYTime98);
		}

		/// <summary>
		/// Servo 1 receives x with time -70 after a 119 ms pause. The write then continues with
		/// SendServo4AxisYTime151, which in turn calls SendServo4AxisZTimeMinus16.
		/// </summary>
		internal void SendServo1AxisXTimeMinus70(string reply) {
			Thread.Sleep(119);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -70, new byte[5]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo4AxisYTime151);
		}

		/// <summary>
		/// Final step: servo 7 with z and time 197, written after a 70 ms pause with no callback.
		/// </summary>
		internal void SendServo7AxisZTime197(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.z, 197, new byte[6]));
			Thread.Sleep(70);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Shared final step of two sequences, the one from SendServo0AxisXTimeMinus99 through
		/// SendServo7AxisYTime66 and the one from SendServo5AxisYTime31.
		/// </summary>
		internal void SendServo5AxisZTimeMinus178(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, -178, new byte[2]));
			Thread.Sleep(75);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void SendServo1AxisXTime1(string reply) {
			Thread.Sleep(70);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 1, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo4AxisYTime190);
		}

		/// <summary>
		/// Starts a fixed three-write sequence: servo 1 with x, servo 2 with y, then servo 3 with
		/// z. Each uses time 200, the true flag and a 10 ms pause, for 30 ms of pauses in total.
		/// </summary>
		internal void SendServo1AxisXTime200(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 200, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo2AxisYTime200);
		}

		internal void SendServo2AxisYTime200(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 200, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo3AxisZTime200);
		}

		/// <summary>
		/// Final step of the sequence from SendServo1AxisXTime200 and of the one from
		/// SendServo7AxisYTimeMinus199.
		/// </summary>
		internal void SendServo3AxisZTime200(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(3, (int)owner.armPosition.z, 200, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Followed by SendServo0AxisZTimeMinus83, so servo 6 gets y with time -59 and servo 0 then
		/// gets z with time -83.
		/// </summary>
		internal void SendServo6AxisYTimeMinus59(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -59, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo0AxisZTimeMinus83);
		}

		internal void SendServo0AxisXTimeMinus123(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -123, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo6AxisYTime98);
		}

		/// <summary>
		/// Final step reached from SendServo1AxisYTime25 and SendServo1AxisYTime63. It writes with
		/// the false flag and no callback.
		/// </summary>
		internal void SendServo2AxisZTime115(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.z, 115, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Final step reached from SendServo6AxisYTimeMinus59 and SendServo4AxisYTime111. Those two
		/// steps pass different flags, true and false, but both end here.
		/// </summary>
		internal void SendServo0AxisZTimeMinus83(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, -83, new byte[3]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Servo 8 appears only in this step, reached from SendServo4AxisYTimeMinus165.
		/// </summary>
		internal void SendServo8AxisZTime44(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(8, (int)owner.armPosition.z, 44, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Servo 4 gets y with time 151, and after a 26 ms pause SendServo4AxisZTimeMinus16 sends
		/// it z with time -16, ending that sequence.
		/// </summary>
		internal void SendServo4AxisYTime151(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, 151, new byte[2]));
			Thread.Sleep(26);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo4AxisZTimeMinus16);
		}

		internal void SendServo4AxisZTimeMinus16(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -16, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Final step shared by SendServo2AxisYTime193 and SendServo6AxisYTimeMinus43.
		/// </summary>
		internal void SendServo0AxisZTimeMinus70(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, -70, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void SendServo1AxisXTimeMinus92(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -92, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo6AxisYTimeMinus181);
		}

		/// <summary>
		/// Servo 1 receives y here after receiving x from SendServo1AxisXTime105. The 105 ms pause
		/// follows payload construction.
		/// </summary>
		internal void SendServo1AxisYTimeMinus4(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, -4, new byte[3]));
			Thread.Sleep(105);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo6AxisZTimeMinus17);
		}

		internal void SendServo4AxisZTimeMinus97(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -97, new byte[6]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// At 2 ms this step has the shortest pause in the file. Only the write's completion, not
		/// the sleep, decides when SendServo5AxisZTimeMinus100 runs.
		/// </summary>
		internal void SendServo2AxisYTime63(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 63, new byte[2]));
			Thread.Sleep(2);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisZTimeMinus100);
		}

		/// <summary>
		/// The 41 ms pause comes before the x coordinate is read. The write then hands off to
		/// SendServo2AxisYTime63.
		/// </summary>
		internal void SendServo1AxisXTimeMinus194(string reply) {
			Thread.Sleep(41);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -194, new byte[4]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo2AxisYTime63);
		}

		/// <summary>
		/// Servo 5 gets y with time 31, and the callback SendServo5AxisZTimeMinus178 then sends
		/// servo 5 z with time -178, so one servo gets both axes.
		/// </summary>
		internal void SendServo5AxisYTime31(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.y, 31, new byte[6]));
			Thread.Sleep(67);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisZTimeMinus178);
		}

		/// <summary>
		/// Final step for servo 0 with z and time 86, after a 30 ms pause.
		/// </summary>
		internal void SendServo0AxisZTime86(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, 86, new byte[2]));
			Thread.Sleep(30);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Pauses 9 ms, sends servo 0 x with time -190 and then continues with
		/// SendServo7AxisYTime9.
		/// </summary>
		internal void SendServo0AxisXTimeMinus190(string reply) {
			Thread.Sleep(9);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -190, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo7AxisYTime9);
		}

		/// <summary>
		/// Servo 2 gets y with time 193, and the sequence ends with servo 0 receiving z with time
		/// -70 from SendServo0AxisZTimeMinus70.
		/// </summary>
		internal void SendServo2AxisYTime193(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 193, new byte[2]));
			Thread.Sleep(49);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo0AxisZTimeMinus70);
		}

		/// <summary>
		/// Writes with the false flag, then finishes with SendServo0AxisZTimeMinus83.
		/// </summary>
		internal void SendServo4AxisYTime111(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, 111, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo0AxisZTimeMinus83);
		}

		/// <summary>
		/// Servo 4 gets y with a negative time, -165, and servo 8 then gets z with time 44.
		/// </summary>
		internal void SendServo4AxisYTimeMinus165(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, -165, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo8AxisZTime44);
		}

		/// <summary>
		/// Final step: the 114 ms pause sits between building the payload and writing it, so the
		/// write happens well after the z coordinate was read.
		/// </summary>
		internal void SendServo6AxisZTimeMinus68(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.z, -68, new byte[2]));
			Thread.Sleep(114);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// A 3 ms pause, then the same final step as SendServo2AxisYTime193.
		/// </summary>
		internal void SendServo6AxisYTimeMinus43(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -43, new byte[5]));
			Thread.Sleep(3);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo0AxisZTimeMinus70);
		}

		/// <summary>
		/// Final step for servo 5 with z and time 3, using a seven-byte array.
		/// </summary>
		internal void SendServo5AxisZTime3(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, 3, new byte[7]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Final step for servo 4 with z and time -51, written with the false flag after a 111 ms
		/// pause.
		/// </summary>
		internal void SendServo4AxisZTimeMinus51(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -51, new byte[5]));
			Thread.Sleep(111);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Middle step after SendServo0AxisXTimeMinus190. It sends servo 7 y with time 9 and
		/// continues with SendServo3AxisZTimeMinus17.
		/// </summary>
		internal void SendServo7AxisYTime9(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, 9, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo3AxisZTimeMinus17);
		}
	}

	private sealed partial class BleWriteContext
	{
		/// <summary>
		/// The byte packet this context carries.
		/// </summary>
		internal byte[] Packet;
		/// <summary>
		/// The DrawLine instance the packet belongs to.
		/// </summary>
		internal DrawLine Owner;
	}
}
