using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class DrawLine : MonoBehaviour
{
	private sealed partial class BleStopContext
	{
		internal void SendFlhnServoSilentStepAH(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.z, -125, new byte[2]));
			Thread.Sleep(70);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void WriteBytesReplyStepZ(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, 25, new byte[7]));
			Thread.Sleep(109);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendFcgaServoSilentStepAI);
		}

		internal void WriteHexWriteStepAA(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -99, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteFcgaReplyStepQ);
		}

		internal void SendFcgaServoReplyStepAB(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, 63, new byte[4]));
			Thread.Sleep(56);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendFcgaServoSilentStepAI);
		}

		internal void WriteBytesSilentStepE(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.z, 96, new byte[3]));
			Thread.Sleep(115);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteEmcpSilentStepO(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 105, new byte[4]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteHexWriteStepAM);
		}

		internal void WriteHexReplyStepP(string reply) {
			Thread.Sleep(6);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -64, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendYEncodedReply);
		}

		internal void WriteFcgaReplyStepQ(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, 66, new byte[8]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, WriteBytesSilentStepAC);
		}

		internal void WriteFcgaWriteStepU(string reply) {
			Thread.Sleep(113);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, 105, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendYFramedDecodedStep);
		}

		internal void SendServoWriteStepY(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, -199, new byte[6]));
			Thread.Sleep(125);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendHexServoSilentStepAF);
		}

		internal void WriteEmcpReplyStepR(string reply) {
			Thread.Sleep(105);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -69, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendYHexReplyStep);
		}

		internal void WriteFcgaWriteStepS(string reply) {
			Thread.Sleep(119);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -70, new byte[5]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteFlhnReplyStepAK);
		}

		internal void WriteBytesSilentStepT(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.z, 197, new byte[6]));
			Thread.Sleep(70);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteBytesSilentStepAC(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, -178, new byte[2]));
			Thread.Sleep(75);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void SendServoWriteStepK(string reply) {
			Thread.Sleep(70);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 1, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendYEncodedAckStep);
		}

		internal void SendHexServoSilentStepL(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 200, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendHexServoReplyStepV);
		}

		internal void SendHexServoReplyStepV(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 200, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendHexServoSilentStepAF);
		}

		internal void SendHexServoSilentStepAF(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(3, (int)owner.armPosition.z, 200, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void SendFcgaServoWriteStepAD(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -59, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteFcgaWriteStepAP);
		}

		internal void SendFlhnServoReplyStepAE(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -123, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendYHexReplyStep);
		}

		internal void SendFcgaServoSilentStepAI(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.z, 115, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void WriteFcgaWriteStepAP(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, -83, new byte[3]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteFcgaWriteStepAJ(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(8, (int)owner.armPosition.z, 44, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteFlhnReplyStepAK(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, 151, new byte[2]));
			Thread.Sleep(26);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteHexPayloadSilent);
		}

		internal void WriteHexPayloadSilent(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -16, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteHexSilentStepAL(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, -70, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteEmcpReplyStepN(string reply) {
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -92, new byte[6]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendYFramedReply);
		}

		internal void WriteHexWriteStepAM(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, -4, new byte[3]));
			Thread.Sleep(105);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendZServoFinal);
		}

		internal void SendFlhnServoSilentStepAN(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -97, new byte[6]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void SendServoReplyStepAO(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 63, new byte[2]));
			Thread.Sleep(2);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendZDecodedFinal);
		}

		internal void WriteBytesReplyStepB(string reply) {
			Thread.Sleep(41);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -194, new byte[4]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServoReplyStepAO);
		}

		internal void SendServoReplyStepC(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.y, 31, new byte[6]));
			Thread.Sleep(67);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, WriteBytesSilentStepAC);
		}

		internal void SendServoWriteSilent(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.z, 86, new byte[2]));
			Thread.Sleep(30);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void WriteHexReplyStepF(string reply) {
			Thread.Sleep(9);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -190, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, WriteFcgaWriteStepAG);
		}

		internal void WriteFcgaReplyStepG(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 193, new byte[2]));
			Thread.Sleep(49);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, WriteHexSilentStepAL);
		}

		internal void WriteEmcpReplyStepH(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, 111, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, WriteFcgaWriteStepAP);
		}

		internal void WriteHexSilentStepI(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, -165, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteFcgaWriteStepAJ);
		}

		internal void WriteHexReplyStepJ(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.z, -68, new byte[2]));
			Thread.Sleep(114);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void SendServoWriteStepM(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -43, new byte[5]));
			Thread.Sleep(3);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, WriteHexSilentStepAL);
		}

		internal void WriteBytesReplyStepW(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, 3, new byte[7]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void WriteEmcpReplyStepX(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.z, -51, new byte[5]));
			Thread.Sleep(111);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		internal void WriteFcgaWriteStepAG(string reply) {
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(7, (int)owner.armPosition.y, 9, new byte[5]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendZHexFinal);
		}
	}

	private sealed partial class BleWriteContext
	{
		internal byte[] Packet;
		internal DrawLine Owner;
	}
}
