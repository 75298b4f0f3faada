/*
 * Drives a servo arm over Bluetooth LE and turns loaded vector paths into LineRenderer strokes in
 * the scene. Path loaders append one renderer per vector group to lineRenderers. Joint angles
 * waiting in angleQueue are clamped according to armKind and packed by SendServoQueue or
 * SendJointQueue into NameRecord commands in commandQueue. SendCommandQueue drains that queue one
 * record per call, writing each '&'-separated hex frame to the characteristic and rescheduling
 * itself with Invoke. Scan handlers pick a scanState from the advertised name and start a
 * connection. BeginDrawing and StopDrawing reset the shared counters (commandIndex, lineIndex,
 * drawState, isDrawing) and cancel pending Invoke calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

public partial class DrawLine : MonoBehaviour
{
    /// <summary>
    /// Connects to the address stored by a scan handler. The library reports progress through the
    /// passed callbacks: OnConnected receives the service and characteristic, and
    /// OnBluetoothDisconnected is called when the link drops.
    /// </summary>
    public void ConnectBluetooth()
    {
        AppendDebugLog("开始连接到蓝牙:");
        BluetoothLEHardwareInterface.ConnectToPeripheral(deviceAddress, OnConnect, OnBleConnected, OnConnected, OnBluetoothDisconnected);
    }
    public void BeginDrawing()
    {

        AppendDebugText("SetDrawKind");
        // The loop count comes from LineDrawer's cached renderer list, but the objects come from
        // lineRenderers, so this relies on the cached list being no longer than lineRenderers.
        for (int i = 0; i < LineDrawer.GetCachedInstance().GetRenderers().Count; i++)
        {
            DestroyImmediate(lineRenderers[i].gameObject);
        }
        lineRenderers.Clear();
        commandIndex = 0;
        // lineIndex restarts at 1, not 0. CheckLastStroke and CheckDrawComplete compare it against
        // lineRenderers.Count.
        lineIndex = 1;
        drawState = 0;
        currentFile = string.Empty;
        isDrawing = false;
        commandQueue.Clear();
        angleQueue.Clear();
        // Cancels any pending SendCommandQueue call, so a half-sent queue stops before the command
        // state is rebuilt.
        CancelInvoke();
        // The LED command is built as a hex string and converted to bytes. It is written with a
        // response request (true), and the callback ignores the reply.
        var data = usbCom.HexToByte(usbCom.SetServoLed(1, 1));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, true, (characteristicUUID) =>
        {
        });
    }
    public void CheckLastStroke()
    {
        // Moves drawState from 5 to 6 once lineIndex points at the last renderer. For example,
        // with 4 lines this happens when lineIndex is 3.
        if (lineIndex == (lineRenderers.Count - 1) && drawState == 5)
        {
            isDrawing = false;
            drawState = 6;
        }
    }
    public void CheckDrawComplete()
    {
        // Finishes the drawing once lineIndex has moved one past the last renderer (equal to
        // Count) while drawState is 7, then returns drawState to 0.
        if (lineIndex == lineRenderers.Count && drawState == 7)
        {
            isDrawing = false;
            drawState = 0;
        }
    }
    public void StartDataTransfer()
    {
        // In Level0 mode nothing is sent, and isDrawing and drawState keep their previous values.
        if (drawMode == DrawMode.Level0)
        {
            return;
        }
        isDrawing = true;
        drawState = 0;
        retryCount = 0;
        debug.text = string.Empty;
        AppendDebugLog("Data");
        var send = usbCom.HexToByte(usbCom.SetServoLed(0, 1));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, send, send.Length, true, null);
    }
    /// <summary>
    /// Resets only the counters and the scheduled sends. Unlike BeginDrawing, it leaves
    /// lineRenderers, commandQueue and angleQueue untouched. The LED frame is written without a
    /// response request.
    /// </summary>
    public void StopDrawing()
    {
        commandIndex = 0;
        lineIndex = 1;
        drawState = 0;
        isDrawing = false;
        CancelInvoke();
        var data = usbCom.HexToByte(usbCom.SetServoLed(1, 0));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, false, (characteristicUUID) =>
        {
        });
    }
    public void SaveLinePos()
    {
        LineDrawer.GetCachedInstance().SaveLinePositions();
    }
    public void LoadLinePos()
    {
        LineDrawer.GetCachedInstance().LoadLinePositions(this);
        // Refreshes the local list after loading, so later index checks against
        // lineRenderers.Count see the loaded lines.
        lineRenderers = LineDrawer.GetCachedInstance().GetAllLines();
    }
    public void DrawPathsFromLoader(string msg)
    {
        // Each vector group becomes its own copy of target with a LineRenderer. New strokes are
        // appended to lineRenderers without clearing earlier ones.
        List<List<Vector2>> lines = gcodeLoader.GetVectorGroups();
        for (int j = 0; j < lines.Count; j++)
        {
            List<Vector2> lst = lines[j];
            if (lst == null || lst.Count < 0)
            {
                continue;
            }
            lineObject = GameObject.Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.red, Color.blue);
            currentLine.SetWidth(1258f, 402f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int i = 0; i < lst.Count; i++)
            {
                // Maps a 2D path point into the scene, keeping y fixed at 1722. For example,
                // (1012, 766) becomes (1012/506 - 1391, 1722, 766/383 + 1297) = (-1389, 1722,
                // 1299).
                Vector3 pos = new Vector3((lst[i].x / 506f - 1391f), 1722f, lst[i].y / 383f + 1297f);
                pointCount++;
                // The vertex count grows by one before each SetPosition, so the index pointCount -
                // 1 is always the newly added last vertex.
                currentLine.SetVertexCount(pointCount);
                currentLine.SetPosition(pointCount - 1, pos);
            }
        }
    }
    /// <summary>
    /// Returns the angle at vec_joint between the ray to vec_end and the ray to vec_start. The
    /// result is signed by the z component of their cross product. For example, with the joint at
    /// the origin, end (1,0,0) and start (0,1,0), Vector3.Angle gives 90, the cross product is
    /// (0,0,1), and the method returns -90.
    /// </summary>
    public float GetJointAngle( Vector3 vec_joint, Vector3 vec_end, Vector3 vec_start)
    {
        // 构建两个向量
        float dx1 = vec_end.x - vec_joint.x;
        float dy1 = vec_end.y - vec_joint.y;
        float dz1 = vec_end.z - vec_joint.z;
        float dx2 = vec_start.x - vec_joint.x;
        float dy2 = vec_start.y - vec_joint.y;
        float dz2 = vec_start.z - vec_joint.z;

        // 计算夹角
        Vector3 vector1 = new Vector3(dx1, dy1, dz1);
        Vector3 vector2 = new Vector3(dx2, dy2, dz2);
        float angle = Vector3.Angle(vector1, vector2);

        // 计算向量的叉积，用于确定角度的正负
        if (Vector3.Cross(vector1, vector2).z > 0)
        {
            angle *= -1;
        }

        return angle;
    }
    private void OnCharacteristicData(string address, string characteristic, byte[] bytes)
    {
    }
    /// <summary>
    /// Writes the characteristic name and address to the debug log. The library log line is written
    /// only when data is not null.
    /// </summary>
    private void LogWrite(string address, string name, int code, byte[] data)
    {
        AppendDebugLog("1477474146" + name + "1477474146" + address);
        if (data != null)
        {
            BluetoothLEHardwareInterface.Log(string.Format("DoClear", new object[] { name, code, null, null, null, data.Length, usbCom.ByteToHex(data) }));
        }
    }
    /// <summary>
    /// Builds commandQueue from angleQueue. An LED record with delay 5 comes first and another
    /// comes last, each passed through EnqueueIfNew like the servo records.
    /// </summary>
    private void SendServoQueue()
    {
        int count = 0;
        debug.text = string.Empty;
        bool firstSent = false;
        NameRecord cmd = new NameRecord();
        cmd.Frames = usbCom.SetServoLed(0, 1);
        cmd.Delay = 5;
        EnqueueIfNew(cmd);
        while (angleQueue.Count > 0)
        {
            PositionRecord item = angleQueue.Dequeue();
            // The record's x, y and z are truncated to int before clamping, so 134.9 becomes 134.
            int angle1 = (int)item.Position.x;
            int angle2 = (int)item.Position.y;
            int angle3 = (int)item.Position.z;
            if (armKind == 1)
            {
                // For armKind 1, angles above 180 are folded (360 - a), offset by 90 and capped at
                // 135. For example, 270 becomes 90, then 180, then 135.
                if (angle1 > 180)
                {
                    angle1 = 360 - angle1;
                }
                angle1 = 90 + angle1;
                if (angle1 > 135)
                {
                    angle1 = 135;
                }
                if (angle2 > 240)
                {
                    angle2 = 0;
                }
                if (angle3 > 180)
                {
                    angle3 = 360 - angle3;
                }
                if (angle3 > 135)
                {
                    angle3 = 135;
                }
            }
            else if (armKind == 2)
            {
                if (angle1 > 180)
                {
                    angle1 = 360 - angle1;
                }
                angle1 = 90 + angle1;
                if (angle1 > 135)
                {
                    angle1 = 135;
                }
                // For armKind 2, angle2 above 190 is first set to 1 and then clamped to the range
                // 1 to 120. angle3 has a floor of 60.
                if (angle2 > 190)
                {
                    angle2 = 1;
                }
                if (angle2 > 120)
                {
                    angle2 = 120;
                }
                if (angle2 < 1)
                {
                    angle2 = 1;
                }
                if (angle3 < 60)
                {
                    angle3 = 60;
                }
            }
            else if (armKind == 3)
            {
                // For armKind 3, values above 240 reset to 0. Other values are capped at 200, 120
                // and 135 for the three angles.
                if (angle1 > 240)
                {
                    angle1 = 0;
                }
                else if (angle1 > 200)
                {
                    angle1 = 200;
                }
                if (angle2 > 240)
                {
                    angle2 = 0;
                }
                else if (angle2 > 120)
                {
                    angle2 = 120;
                }
                if (angle3 > 240)
                {
                    angle3 = 0;
                }
                else if (angle3 > 135)
                {
                    angle3 = 135;
                }
            }
            byte[] flags = new byte[3];
            // The delay is stored in the middle flag byte. The unchecked byte cast keeps only the
            // low 8 bits, so a delay of 300 becomes 44.
            flags[1] = (byte)item.Delay;
            // Only the first record with State 3 sends all three servos. Later State 3 records
            // skip servo 1 unless armKind is 3. Records in any other state always send servos 1, 2
            // and 3.
            if (item.State == 3)
            {
                if (!firstSent)
                {
                    cmd = new NameRecord();
                    cmd.Frames = usbCom.SendServo(1, angle1, item.Time, flags) + "&" + usbCom.SendServo(2, angle2, item.Time, flags) + "&" + usbCom.SendServo(3, angle3, item.Time, flags);
                    cmd.Delay = item.Delay;
                    cmd.State = item.State;
                    EnqueueIfNew(cmd);
                    firstSent = true;
                }
                else
                {
                    cmd = new NameRecord();
                    if (armKind == 3)
                    {
                        cmd.Frames = usbCom.SendServo(1, angle1, item.Time, flags) + "&" + usbCom.SendServo(2, angle2, item.Time, flags) + "&" + usbCom.SendServo(3, angle3, item.Time, flags);
                    }
                    else
                    {
                        cmd.Frames = usbCom.SendServo(2, angle2, item.Time, flags) + "&" + usbCom.SendServo(3, angle3, item.Time, flags);
                    }
                    cmd.Delay = item.Delay;
                    cmd.State = item.State;
                    EnqueueIfNew(cmd);
                }
            }
            else
            {
                cmd = new NameRecord();
                cmd.Frames = usbCom.SendServo(1, angle1, item.Time, flags) + "&" + usbCom.SendServo(2, angle2, item.Time, flags) + "&" + usbCom.SendServo(3, angle3, item.Time, flags);
                cmd.Delay = item.Delay;
                cmd.State = item.State;
                EnqueueIfNew(cmd);
            }
            // count counts dequeued angle records. The log line shows it next to the resulting
            // commandQueue size.
            count++;
        }
        cmd = new NameRecord();
        cmd.Frames = usbCom.SetServoLed(0, 0);
        cmd.Delay = 5;
        EnqueueIfNew(cmd);
        AppendDebugLog("路径优化完成：" + count + " ; " + commandQueue.Count);
    }
    /// <summary>
    /// Loops forever with 1 ms sleeps and never returns. Calling it on Unity's main thread would
    /// block the frame loop, so it needs its own thread.
    /// </summary>
    private void RunReceiveLoop()
    {
        while (true)
        {
            Thread.Sleep(1);
        }
    }
    public void LoadGcodeFile(string fileName)
    {
        fileName = fileName.Trim();
        // The extension is everything after the first dot. "poem.json" loads "poem" through
        // LoadHanzi, but "a.b.json" yields "b.json" and takes the other branch. A name without a
        // dot gives IndexOf -1, so the extension is the whole name.
        int dotIndex = fileName.IndexOf(".");
        string extension = fileName.Substring(dotIndex + 1, fileName.Length - dotIndex - 1);
        if (extension == "json")
        {
            LoadHanzi(fileName.Substring(0, dotIndex));
        }
        else
        {
            currentFile = string.Empty;
            string path = Application.streamingAssetsPath + "/" + fileName;
            // Clears the scene before the coroutine starts. The text is then loaded asynchronously
            // from StreamingAssets, and LoadOK runs when it is ready.
            DoClear();
            StartCoroutine(gcodeLoader.StartLoadTextAsync(path, LoadOK));
        }
    }
    private void LogRead(string address, string name, int code, byte[] data)
    {
        AppendDebugLog("的" + name + "\r" + address);
        if (data != null)
        {
            BluetoothLEHardwareInterface.Log(string.Format("\n", new object[] { usbCom.ByteToHex(data), code, data.Length }));
        }
    }
    private void OnConnected(string address, string service, string characteristic)
    {
        AppendDebugLog("蓝牙连接成功!2");
        // The discovered service and characteristic are stored only when scanState is 0. Other
        // states keep whatever serviceUuid and characteristicUuid already hold.
        if (scanState == 0)
        {
            serviceUuid = service;
            characteristicUuid = characteristic;
        }
        if (autoRun)
        {
            AppendDebugLog(serviceUuid + " ; " + characteristicUuid);
            // autoRun is cleared first, so the delayed DoClear is scheduled at most once per time
            // autoRun is set.
            autoRun = false;
            Invoke("DoClear", 1f);
        }
    }
    /// <summary>
    /// Does the same job as SendServoQueue but with different clamps, servo ids and a four-byte
    /// flag array, and without the LED records at the start and end.
    /// </summary>
    private void SendJointQueue()
    {
        while (angleQueue.Count > 0)
        {
            PositionRecord item = angleQueue.Dequeue();
            int angle1 = (int)item.Position.x;
            int angle2 = (int)item.Position.y;
            int angle3 = (int)item.Position.z;
            if (armKind == 1)
            {
                // armKind 1 trace for an input angle1 of 0: 0 > -148 gives 78, then -115 + 78 =
                // -37, and since -37 > -88 the result is -67.
                if (angle1 > -148)
                {
                    angle1 = 78 - angle1;
                }
                angle1 = -115 + angle1;
                if (angle1 > -88)
                {
                    angle1 = -67;
                }
                if (angle2 > 90)
                {
                    angle2 = 1;
                }
                if (angle3 > -98)
                {
                    angle3 = 91 - angle3;
                }
                if (angle3 > 87)
                {
                    angle3 = 45;
                }
            }
            else if (armKind == 2)
            {
                if (angle1 > -3)
                {
                    angle1 = -173 - angle1;
                }
                angle1 = 30 + angle1;
                if (angle1 > -107)
                {
                    angle1 = -3;
                }
                // armKind 2 trace for an input angle2 of 50: it becomes 1, then -84 because 1 >
                // -30, then 1 because -84 < 0.
                if (angle2 > -145)
                {
                    angle2 = 1;
                }
                if (angle2 > -30)
                {
                    angle2 = -84;
                }
                if (angle2 < 0)
                {
                    angle2 = 1;
                }
                if (angle3 < -84)
                {
                    angle3 = -1;
                }
            }
            else if (armKind == 7)
            {
                // armKind 7 maps angle1 to 0 above -43 and to 18 in the range from -199 up to -43.
                // angle2 is then shifted by -79.
                if (angle1 > -43)
                {
                    angle1 = 0;
                }
                else if (angle1 > -200)
                {
                    angle1 = 18;
                }
                if (angle2 > -45)
                {
                    angle2 = 1;
                }
                angle2 += -79;
                if (angle3 > 148)
                {
                    angle3 = 1;
                }
                else if (angle3 > -147)
                {
                    angle3 = 114;
                }
            }
            NameRecord cmd;
            byte[] flags = new byte[4];
            flags[1] = (byte)item.Delay;
            // State 4 records send servos 2 and 4, and also servo 1 when armKind is 2. All other
            // records address servos 0, 3 and 8.
            if (item.State == 4)
            {
                cmd = new NameRecord();
                if (armKind == 2)
                {
                    string[] parts = new string[] { usbCom.SendServo(1, angle1, item.Time, flags), null, null, null, null };
                    parts[1] = "&";
                    parts[2] = usbCom.SendServo(2, angle2, item.Time, flags);
                    parts[3] = "&";
                    parts[4] = usbCom.SendServo(4, angle3, item.Time, flags);
                    cmd.Frames = string.Concat(parts);
                }
                else
                {
                    cmd.Frames = usbCom.SendServo(2, angle2, item.Time, flags) + "&" + usbCom.SendServo(4, angle3, item.Time, flags);
                }
                cmd.Delay = item.Delay;
                cmd.State = item.State;
                EnqueueIfNew(cmd);
            }
            else
            {
                cmd = new NameRecord();
                string[] parts = new string[] { usbCom.SendServo(0, angle1, item.Time, flags), null, null, null, null };
                parts[1] = "&";
                parts[2] = usbCom.SendServo(3, angle2, item.Time, flags);
                parts[3] = "&";
                parts[4] = usbCom.SendServo(8, angle3, item.Time, flags);
                cmd.Frames = string.Concat(parts);
                cmd.Delay = item.Delay;
                cmd.State = item.State;
                EnqueueIfNew(cmd);
            }
        }
    }
    /// <summary>
    /// Every name check uses the trimmed name, but deviceAddress is overwritten before the checks,
    /// even when nothing matches. A match stops scanning, sets scanState and connects. A non-match
    /// calls RescanBluetooth.
    /// </summary>
    private void HandleFirstScanResult(string name, string address)
    {
        deviceName = name.Trim();
        deviceAddress = address;
        if (deviceName == "...")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugText("Arm1");
            scanState = 0;
            ConnectToDevice();
        }
        else if (deviceName == "1851")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("2220");
            scanState = 1;
            ConnectBluetooth();
        }
        else if (deviceName == "playerlogin.php" || deviceName == "Introduce")
        {
            deviceAddress = address;
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("face/face_addface");
            scanState = 5;
            ConnectToDevice();
        }
        else
        {
            AppendDebugText("file:///");
            RescanBluetooth();
        }
    }
    private void SendCommandQueue()
    {
        // An empty queue ends the self-scheduling chain. CancelInvoke also drops every other
        // pending Invoke on this component.
        if (commandQueue.Count == 0)
        {
            CancelInvoke();
            return;
        }
        NameRecord cmd = commandQueue.Dequeue();
        if (cmd != null)
        {
            // One NameRecord can hold several frames joined by '&'. Each frame is hex-decoded and
            // written on its own without a response request.
            string[] parts = cmd.Frames.Split(new char[] { '&' });
            if (parts.Length > 0)
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    Debug.Log(parts[i]);
                    byte[] data = usbCom.HexToByte(parts[i]);
                    BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, false, null);
                    Thread.Sleep(0);
                }
            }
            else
            {
                Debug.Log(cmd);
                byte[] data = usbCom.HexToByte(cmd.Frames);
                BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, false, null);
                Thread.Sleep(5);
            }
        }
        // Schedules the next record after Delay * 88 / 1658 seconds. The multiplication is
        // integer, the division is float. For example, Delay 5 gives 440 / 1658, about 0.265 s.
        Invoke("SendCommandQueue", cmd.Delay * 88 / 1658f);
    }
    /// <summary>
    /// Same pattern as HandleFirstScanResult, but every match sets scanState to 1. A non-match
    /// calls StartScanIfIdle instead of rescanning.
    /// </summary>
    private void HandleSecondScanResult(string name, string address)
    {
        deviceName = name.Trim();
        deviceAddress = address;
        if (deviceName == "ArmObject")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("012");
            scanState = 1;
            ConnectBluetooth();
        }
        else if (deviceName == "Can't use compressed functions. You need include the SharpZipLib and uncomment the define at the top of SimpleJSON")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("medians");
            scanState = 1;
            ConnectToDevice();
        }
        else if (deviceName == " " || deviceName == "face/face_getpersonids")
        {
            deviceAddress = address;
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugText("/Resources/");
            scanState = 1;
            ConnectBluetooth();
        }
        else
        {
            AppendDebugLog("/courseWork/course");
            StartScanIfIdle();
        }
    }
    private void LogServiceDiscovered(string address, string service)
    {
        AppendDebugLog("RawImage");
    }
    private void LogConnectResult(string address, string name, int code, byte[] data)
    {
        AppendDebugText("1851" + name + "\nappkey:" + address);
        if (data != null)
        {
            BluetoothLEHardwareInterface.Log(string.Format("\t", new object[] { code, name, data.Length, null, usbCom.ByteToHex(data) }));
        }
    }
    public bool IsChinese(string text)
    {
        char[] chars = text.ToCharArray();
        // Only the first character is checked, against code points 19968 to 40891 inclusive. An
        // empty string returns false, "画a" returns true and "a画" returns false.
        if (chars.Length > 0 && chars[0] >= 19968 && chars[0] <= 40891)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Sends exactly one queued record per call and never reschedules itself, so the caller
    /// controls pacing. Frames are written with a response request and a 1 ms pause between them.
    /// </summary>
    public void SendHexQueue()
    {
        if (commandQueue.Count > 0)
        {
            NameRecord cmd = commandQueue.Dequeue();
            if (cmd != null)
            {
                string[] parts = cmd.Frames.Split(new char[] { '&' });
                if (parts.Length > 0)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        byte[] data = usbCom.HexToByte(parts[i]);
                        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, true, null);
                        Thread.Sleep(1);
                    }
                }
                else
                {
                    byte[] data = usbCom.HexToByte(cmd.Frames);
                    BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, false, null);
                    Thread.Sleep(5);
                }
            }
        }
    }
    private void OnStatusMessage(string msg)
    {
    }
    private void SubscribeToCharacteristic()
    {
        // Incoming notifications are routed to OnCharacteristicData, whose body is empty.
        BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(deviceAddress, serviceUuid, characteristicUuid, IgnoreCharacteristicNotify, OnCharacteristicData);
    }
    private void OnNotifyData(string address, string characteristic, byte[] bytes)
    {
    }
    /// <summary>
    /// Robot names map to scanState 0, 1 or 2, and every match connects through ConnectBluetooth. A
    /// non-match restarts the scan with ScanBluetooth.
    /// </summary>
    private void HandleRobotScanResult(string name, string address)
    {
        deviceName = name.Trim();
        deviceAddress = address;
        if (deviceName == "HC-08")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("机器人已上线");
            scanState = 0;
            ConnectBluetooth();
        }
        else if (deviceName == "Z-ARM-01")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("机器人已上线!");
            scanState = 1;
            ConnectBluetooth();
        }
        else if (deviceName == "Z-ARM-02" || deviceName == "JDY-32-SPP")
        {
            deviceAddress = address;
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("机器人已上线!");
            scanState = 2;
            ConnectBluetooth();
        }
        else
        {
            AppendDebugLog("错误的设备，重新搜索");
            ScanBluetooth();
        }
    }
    public void DrawPathsWithOffset(string msg)
    {
        List<List<Vector2>> lines = gcodeLoader.GetVectorGroups();
        for (int j = 0; j < lines.Count; j++)
        {
            List<Vector2> lst = lines[j];
            // Empty or null groups are skipped here, so no zero-vertex renderer is added to
            // lineRenderers.
            if (lst == null || lst.Count < 1)
            {
                continue;
            }
            lineObject = GameObject.Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.red, Color.blue);
            currentLine.SetWidth(1660f, 1006f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int i = 0; i < lst.Count; i++)
            {
                // Uses a different scale and offset from DrawPathsFromLoader. For example, (1588,
                // 322) becomes (1588/1588 - 584, 1816, 322/161 + 1843) = (-583, 1816, 1845).
                Vector3 pos = new Vector3(lst[i].x / 1588f - 584f, 1816f, lst[i].y / 161f + 1843f);
                pointCount++;
                currentLine.SetVertexCount(pointCount);
                currentLine.SetPosition(pointCount - 1, pos);
            }
        }
    }
}
