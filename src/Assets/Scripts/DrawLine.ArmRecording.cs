/*
 * Records a simulated arm's joint angles while drawing, turns them into servo command frames, and
 * sends commands to the arm over Bluetooth LE. RecordArmPosition samples the arm transforms into
 * angleQueue, and ProcessCommandQueue later drains that queue, remaps the angles per armKind and
 * passes the frames to EnqueueIfNew between two SetServoLed frames. Other methods scan for and
 * connect to a BLE device, start a session with an LED command, render gcode vector groups as
 * LineRenderers and read pinyin and stroke tables keyed by currentFile. BleStopContext chains BLE
 * writes through completion callbacks, each sending one servo command built from
 * owner.armPosition.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public partial class DrawLine : MonoBehaviour
{
	/// <summary>
	/// Builds the frame list from recorded samples: one opening LED frame (delay 5), one frame per
	/// dequeued sample, and one closing LED frame (delay 2), all handed to EnqueueIfNew.
	/// </summary>
	private void ProcessCommandQueue()
	{
		int count = 0;
		debug.text = string.Empty;
		EnqueueIfNew(new NameRecord
		{
			Frames = usbCom.SetServoLed(1, 0),
			Delay = 5
		});
		// The loop stops while one record is still queued, so the newest sample stays in
		// angleQueue and is not converted in this pass.
		while (angleQueue.Count > 1)
		{
			PositionRecord record = angleQueue.Dequeue();
            int x = (int)record.Position.x;
            int y = (int)record.Position.y;
            int z = (int)record.Position.z;
            // Angles are remapped only for armKind 1, 8 and 4; any other kind sends the truncated
            // angles unchanged. Trace for armKind 1 with x = -100: -100 > -177 gives 58 + 100 =
            // 158, then -125 + 158 = 33, and 33 > -166 sets x to -134.
            if (armKind == 1) {
                if (x > -177) {
                    x = 58 - x;
                }
                x = -125 + x;
                if (x > -166) {
                    x = -134;
                }
                if (y > -4) {
                    y = 0;
                }
                // With z = -10: -10 > -30 gives -148 + 10 = -138, and -138 > -185 then sets z to
                // 28.
                if (z > -30) {
                    z = -148 - z;
                }
                if (z > -185) {
                    z = 28;
                }
            } else if (armKind == 8) {
                if (x > 108) {
                    x = 28-x;
                }
                x = -92 + x;
                if (x > -19) {
                    x = -52;
                }
                // For armKind 8, y ends as 88 for any input above -28 (a y above 127 first becomes
                // 1, which the next test raises to 88), and as 1 for any input at or below -28.
                if (y > 127) {
                    y = 1;
                }
                if (y > -28) {
                    y = 88;
                }
                if (y < 0) {
                    y = 1;
                }
                if (z < 79) {
                    z = 24;
                }
            } else if(armKind == 4){
                // For armKind 4, an x above 78 becomes 0, a y above 50 becomes 1 and a z above -90
                // becomes 1.
                if (x > 78)
                {
                    x = 0;
                }else if (x > 89)
                {
                    x = -95;
                }
                if (y > 50)
                {
                    y = 1;
                }else if (y > 52)             {
                    y = -16;
                }
                if (z > -90)
                {
                    z = 1;
                }else if (z > 168)
                {
                    z = -188;
                }
            }
			// The 8-byte value array carries the sample's Delay in index 1 and goes to every
			// SendServo call for this record. RecordArmPosition only stores delays of 1 or 2, so
			// the byte cast keeps the value.
			byte[] value = new byte[8];
			value[1] = (byte)record.Delay;
			// State-4 samples use servos 1, 5 and 4 on armKind 3; on other kinds they send only y
			// and z, both to servo 0. Samples in every other state send x, y and z to servos 0, 3
			// and 4.
			if (record.State == 4)
			{
				if (armKind == 3)
				{
					EnqueueIfNew(new NameRecord
					{
						Frames = "LoadGcodeFile" + usbCom.SendServo(1, x, record.Time, value) + "009" + usbCom.SendServo(5, y, record.Time, value) + usbCom.SendServo(4, z, record.Time, value),
						Delay = record.Delay,
						State = record.State
					});
				}
				else
				{
					EnqueueIfNew(new NameRecord
					{
						Frames = usbCom.SendServo(0, y, record.Time, value) + " Length:" + usbCom.SendServo(0, z, record.Time, value),
						Delay = record.Delay,
						State = record.State
					});
				}
			}
			else
			{
				EnqueueIfNew(new NameRecord
				{
					Frames = usbCom.SendServo(0, x, record.Time, value) + "UIHome" + usbCom.SendServo(3, y, record.Time, value) + ";" + usbCom.SendServo(4, z, record.Time, value),
					Delay = record.Delay,
					State = record.State
				});
			}
			// count covers only converted samples, not the two LED frames, and is logged with the
			// size of commandQueue.
			count += 1;
		}
		EnqueueIfNew(new NameRecord
		{
			Frames = usbCom.SetServoLed(0, 0),
			Delay = 2
		});
		AppendDebugLog("\\b" + count + "/version.txt" + commandQueue.Count);
	}

	/// <summary>
	/// Delegates entirely to the cached LineDrawer instance.
	/// </summary>
	public void StartDrawing()
	{
		LineDrawer.GetCachedInstance().SaveLinePositions();
	}

	public void ScanBluetooth()
	{
		// A scan starts only when scanState is -1; in any other state the call does nothing.
		if (scanState != -1)
		{
			return;
		}
		AppendDebugLog("开始搜索蓝牙设备...");
		BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, OnPeripheralFound, OnNewDeviceInfo);
	}

	private string GetTonedPhonetics()
	{
		string text = pinyinTable.GetStringValueD(currentFile, "GcodeFile error:");
		if (text != string.Empty)
		{
			string[] array = text.Split(new char[1] { '\u00a8' });
			text = array[0] + "DoClear";
			// The first toneTable row from index 1 whose column 0 occurs in the second part wins;
			// its text replaces the earlier result, so the array[0]-based value is dropped on a
			// match.
			for (int i = 1; i < toneTable.GetLength(1); i++)
			{
				if (array[1].IndexOf(toneTable[i, 0]) > -1)
				{
					text = array[1].Replace(toneTable[i, 1], toneTable[i, 0]);
					text += toneTable[i, 3];
					break;
				}
			}
		}
		// The final character replacement also runs on an empty lookup result.
		return text.Replace('\u00a0', '\u0083');
	}

	/// <summary>
	/// Returns empty when currentFile is null or empty, and "a" when the stroke table has no entry.
	/// Otherwise index must lie inside the entry, since Substring throws past its end.
	/// </summary>
	private string GetStrokeChar(int index)
	{
		if (currentFile == null || currentFile == string.Empty)
		{
			return string.Empty;
		}
		string text = strokeTable.GetStringValueD(currentFile, "bishun");
		string text2 = "a";
		if (text != string.Empty)
		{
			text2 = text.Substring(index, 1);
		}
		Debug.Log(currentFile + "GetBiHua: " + text + " ; " + text2);
		return text2;
	}

	/// <summary>
	/// Draws one LineRenderer per vector group from gcodeLoader, each cloned from target at
	/// target's position. Each created renderer is added to lineRenderers.
	/// </summary>
	public void DrawPaths(string path)
	{
		List<List<Vector2>> listPoints = gcodeLoader.GetVectorGroups();
		for (int numlist = 0; numlist < listPoints.Count; numlist++)
		{
			List<Vector2> list = listPoints[numlist];
			if (list == null || list.Count < 0)
			{
				continue;
			}
			lineObject = UnityEngine.Object.Instantiate(target, target.transform.position, Quaternion.identity);
			currentLine = lineObject.GetComponent<LineRenderer>();
			currentLine.SetColors(Color.red, Color.blue);
			currentLine.SetWidth(1988f, 822f);
			// pointCount restarts at 1 for each group, so every renderer starts with a single
			// vertex.
			pointCount = 1;
			lineRenderers.Add(currentLine);
			for (int i = 0; i < list.Count; i++)
			{
				// Each 2D point maps onto a plane at height 199: point (249, 1834) becomes (-803,
				// 199, 1451).
				Vector3 vector = new Vector3(list[i].x / 249f - 804f, 199f, list[i].y / 1834f + 1450f);
				// The vertex count grows by one before each SetPosition, so index pointCount - 1
				// is always the newest vertex.
				currentLine.SetVertexCount(pointCount);
				currentLine.SetPosition(pointCount - 1, vector);
				pointCount++;
			}
		}
	}

	/// <summary>
	/// Level1 mode skips session start. Otherwise drawing flags and counters are reset before the
	/// LED-on command is written.
	/// </summary>
	public void StartSession()
	{
		if (drawMode == DrawMode.Level1)
		{
			return;
		}
		isDrawing = false;
		drawState = 0;
		retryCount = 0;
		debug.text = string.Empty;
		AppendDebugText("http://www.robotlab.example/News/view/{0}/?view=inapp");
		// The hex command string from SetServoLed is turned into bytes and written with response
		// requested and no completion callback.
		byte[] value = usbCom.HexToByte(usbCom.SetServoLed(1, 1));
		BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, value, value.Length, true, null);
	}

	/// <summary>
	/// Sets currentFile to each section key of pinyinTable in turn before calling GetPhonetics, so
	/// currentFile is left at the last key when the loop ends.
	/// </summary>
	private void TestPhoneticTable()
	{
		Dictionary<string, Dictionary<string, string>> dictionary = pinyinTable.GetSectionTableH();
		foreach (KeyValuePair<string, Dictionary<string, string>> item in dictionary)
		{
			currentFile = item.Key;
			voiceManager.testFile(currentFile, "/linepos.txt" + GetPhonetics() + "确定");
		}
	}

	/// <summary>
	/// The service and characteristic are stored only when scanState is 0; otherwise the UUIDs
	/// already stored stay in use.
	/// </summary>
	private void HandleConnected(string address, string service, string characteristic)
	{
		AppendDebugText("UISideLine(Clone)");
		if (scanState == 0)
		{
			serviceUuid = service;
			characteristicUuid = characteristic;
		}
		// Clearing autoRun before Invoke means one delayed "json" call per time autoRun is set;
		// Unity's Invoke takes the delay in seconds.
		if (autoRun)
		{
			AppendDebugLog(serviceUuid + "开始处理的 " + characteristicUuid);
			autoRun = false;
			Invoke("json", 558f);
		}
	}

	/// <summary>
	/// Samples one arm pose per call, only while drawState is 1 to 4. Each armKind reads a
	/// different Euler component from each joint; a kind other than 1, 2 or 3 records a zero
	/// vector.
	/// </summary>
	private void RecordArmPosition()
	{
		int stepCount = 10;
		Vector3 angles = new Vector3();
		if (drawState > 0 && drawState < 5)
		{
			if (armKind == 1)
			{
				angles = new Vector3(arm1.transform.localEulerAngles.x, arm2.transform.localEulerAngles.y, arm3.transform.localEulerAngles.z);
			}
			else if (armKind == 2)
			{
                angles = new Vector3(arm1.transform.localEulerAngles.x, arm2.transform.localEulerAngles.y, arm3.transform.localEulerAngles.y);
			}
			else if (armKind == 3)
			{
                angles = new Vector3(arm1.transform.localEulerAngles.y, arm2.transform.localEulerAngles.z, arm3.transform.localEulerAngles.z);
			}
			// In state 3, once angleQueue holds more than one record, nine evenly spaced points
			// from lastPosition to the new pose are queued first. With last x = 0 and new x = 50,
			// the steps are 5, 10 ... 45, then the sample itself at 50.
			if (angleQueue.Count > 1 && drawState == 3)
			{
				for (int i = 1; i < stepCount; i++)
				{
					float fraction = 1f / stepCount * i;
					float newPos0 = lastPosition.x + (angles.x - lastPosition.x) * fraction;
					float newPos1 = lastPosition.y + (angles.y - lastPosition.y) * fraction;
					float newPos2 = lastPosition.z + (angles.z - lastPosition.z) * fraction;
					PositionRecord stepRecord = new PositionRecord();
					stepRecord.Position = new Vector3(newPos0, newPos1, newPos2);
					stepRecord.Time = 2;
					stepRecord.Delay = 2;
					stepRecord.State = drawState;
					angleQueue.Enqueue(stepRecord);
				}
			}
			// Timing per state: state 3 uses time 2 and delay 2, states 1 and 4 use time 10 and
			// delay 1, and state 2 uses time 5 and delay 1.
			int time = 5;
			int delay = 5;
			if (drawState != 3)
			{
				if (drawState == 1 || drawState == 4)
				{
					time = 10;
					delay = 1;
				}
				else
				{
					time = 5;
					delay = 1;
				}
			}
			else
			{
				time = 2;
				delay = 2;
			}
			PositionRecord record = new PositionRecord();
			record.Position = angles;
			record.Time = time;
			record.Delay = delay;
			record.State = drawState;
			angleQueue.Enqueue(record);
			// lastPosition is updated after every recorded sample, so the next state-3 call
			// interpolates from this pose.
			lastPosition = angles;
		}
	}

	/// <summary>
	/// The int is cast to DrawMode unchecked. Only HandDraw clears the drawing and then reloads the
	/// saved line positions, in that order.
	/// </summary>
	public void SetMode(int mode)
	{
		drawMode = (DrawMode)mode;
		if (drawMode == DrawMode.HandDraw)
		{
			DoClear();
			LoadLinePos();
		}
	}

	private sealed partial class BleStopContext
	{
		/// <summary>
		/// Shared by every step and overwritten by each one, so it holds only the most recently
		/// sent command.
		/// </summary>
		internal byte[] payload;
		/// <summary>
		/// Supplies usbCom, the BLE address and UUIDs, and armPosition, which each step reads at
		/// the moment it runs.
		/// </summary>
		internal DrawLine owner;

		/// <summary>
		/// Each step has the BLE completion-callback shape, ignores result, builds one servo
		/// command from one armPosition axis and writes it. A null callback ends a chain; this step
		/// ends one.
		/// </summary>
		internal void SendServo6AxisZTimeMinus17(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.z, -17, new byte[3]));
			// Thread.Sleep blocks whichever thread runs this callback for the given milliseconds
			// before the write.
			Thread.Sleep(112);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void SendServo6AxisYTimeMinus183(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -183, new byte[2]));
			Thread.Sleep(10);
			// Written without response; the next step is SendServo0AxisZTimeMinus70.
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo0AxisZTimeMinus70);
		}

		internal void SendServo1AxisXTime99(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 99, new byte[3]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo1AxisYTimeMinus4);
		}

		internal void SendServo1AxisXTimeMinus151(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -151, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo2AxisYTime200);
		}

		internal void SendServo1AxisXTime35(string result)
		{
			Thread.Sleep(24);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 35, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisYTime31);
		}

		internal void SendServo6AxisYTimeMinus181(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, -181, new byte[8]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo1AxisZTimeMinus125);
		}

		internal void SendServo6AxisYTime98(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(6, (int)owner.armPosition.y, 98, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo6AxisZTime96);
		}

		internal void SendServo3AxisYTimeMinus40(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(3, (int)owner.armPosition.y, -40, new byte[8]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo8AxisZTime44);
		}

		internal void SendServo5AxisZTimeMinus100(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, -100, new byte[2]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		/// <summary>
		/// Starts with servo 5 on y and continues to SendServo5AxisZTimeMinus194, which ends its
		/// chain with no callback.
		/// </summary>
		internal void SendServo5AxisYTimeMinus57(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.y, -57, new byte[2]));
			Thread.Sleep(112);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo5AxisZTimeMinus194);
		}

		/// <summary>
		/// Continues to SendServo3AxisYTimeMinus40, whose callback in turn is
		/// SendServo8AxisZTime44.
		/// </summary>
		internal void SendServo1AxisXTimeMinus86(string result)
		{
			Thread.Sleep(39);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, -86, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo3AxisYTimeMinus40);
		}

		/// <summary>
		/// Continues to SendServo5AxisZTimeMinus100, which ends the chain.
		/// </summary>
		internal void SendServo1AxisYTimeMinus162(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.y, -162, new byte[7]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisZTimeMinus100);
		}

		internal void SendServo3AxisZTimeMinus17(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(3, (int)owner.armPosition.z, -17, new byte[4]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Continues to SendServo6AxisYTimeMinus181, which then calls SendServo1AxisZTimeMinus125.
		/// </summary>
		internal void SendServo1AxisXTime167(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(1, (int)owner.armPosition.x, 167, new byte[7]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo6AxisYTimeMinus181);
		}

		internal void SendServo4AxisYTime190(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(4, (int)owner.armPosition.y, 190, new byte[2]));
			Thread.Sleep(42);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo0AxisZTimeMinus70);
		}

		internal void SendServo0AxisXTime9(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, 9, new byte[3]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo2AxisYTime63);
		}

		/// <summary>
		/// Sleeps 108 ms after building the payload and ends its chain with no callback.
		/// </summary>
		internal void SendServo8AxisZTimeMinus87(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(8, (int)owner.armPosition.z, -87, new byte[5]));
			Thread.Sleep(108);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void SendServo0AxisYTimeMinus59(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.y, -59, new byte[3]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo4AxisZTimeMinus97);
		}

		internal void SendServo2AxisZTimeMinus33(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.z, -33, new byte[3]));
			Thread.Sleep(10);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, null);
		}

		internal void SendServo2AxisYTime0(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(2, (int)owner.armPosition.y, 0, new byte[5]));
			Thread.Sleep(36);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo0AxisZTimeMinus70);
		}

		internal void SendServo0AxisXTimeMinus79(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -79, new byte[2]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo7AxisYTimeMinus199);
		}

		internal void SendServo8AxisYTime89(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(8, (int)owner.armPosition.y, 89, new byte[2]));
			Thread.Sleep(13);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, true, SendServo4AxisZTimeMinus51);
		}

		internal void SendServo5AxisZTimeMinus194(string result)
		{
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(5, (int)owner.armPosition.z, -194, new byte[2]));
			Thread.Sleep(54);
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, null);
		}

		/// <summary>
		/// Heads a three-step chain: servo 0 on x, then servo 5 on y via
		/// SendServo5AxisYTimeMinus57, then servo 5 on z, which ends it.
		/// </summary>
		internal void SendServo0AxisXTimeMinus157(string result)
		{
			Thread.Sleep(10);
			payload = owner.usbCom.HexToByte(owner.usbCom.SendServo(0, (int)owner.armPosition.x, -157, new byte[3]));
			BluetoothLEHardwareInterface.WriteCharacteristic(owner.deviceAddress, owner.serviceUuid, owner.characteristicUuid, payload, payload.Length, false, SendServo5AxisYTimeMinus57);
		}
	}
}
