/*
 * Connects to a Bluetooth LE device, turns parsed G-code point groups into LineRenderer strokes,
 * and moves runObj along those strokes through a numbered drawState machine. Start picks the arm
 * pose, loads the pinyin and stroke tables, starts Bluetooth setup (initialize, then scan, then
 * subscribe) and loads saved lines. LoadOK fills the lineRenderers list, and UpdateRunObject walks
 * it using lineIndex for the stroke and commandIndex for the point. DrawEnd and DoClear reset
 * those shared indexes, cancel pending Invokes and send an LED-off command to the device.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PriveRia;

public partial class DrawLine : MonoBehaviour
{
    //图纸种类
    private DrawMode drawMode = DrawMode.Level1;
    /// <summary>
    /// Scanning only starts while this stays -1; see RescanBluetooth.
    /// </summary>
    private int scanState = -1;
    /// <summary>
    /// Replaced from PlayerPrefs on every UpdateRunObject call, so this starting value is not kept.
    /// </summary>
    private float speed = 4f;
    private bool autoRun = true;
    //
    private Queue<PositionRecord> angleQueue = new Queue<PositionRecord>();
    private Queue<NameRecord> commandQueue = new Queue<NameRecord>();
    
    /// <summary>
    /// The last point traced in drawState 3; states 4 and 5 lift the pen to a spot above it.
    /// </summary>
    private Vector3 lastPoint = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 lastPosition = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Default pose, the same one Start assigns for armKind 2; any armKind other than 1, 2 or 3
    /// keeps it.
    /// </summary>
    private Vector3 armPosition = new Vector3(105f, 60f, 120f);
    private GcodePathLoader gcodeLoader = new GcodePathLoader();
    private TextSectionLoader strokeTable = new TextSectionLoader();
    private TextSectionLoader pinyinRequests = new TextSectionLoader();
    private TextSectionLoader pinyinTable = new TextSectionLoader();

    //拼音查询辞典
    private char[,] toneTable = new char[,]{{'ā', 'a','1'}, {'á', 'a', '2'}, {'ǎ', 'a', '3' },{'à', 'a', '4'},
        {'ē', 'e', '1'}, {'é', 'e', '2'}, {'ě', 'e', '3' },{'è', 'e', '4'},{'ế', 'ê', '2' },{'ề', 'ê', '4' },
        {'ō', 'o', '1'}, {'ó', 'o', '2'}, {'ǒ', 'o', '3' }, {'ò', 'o', '4'},
        {'ī', 'i', '1'} ,{'í', 'i', '2'}, {'ǐ', 'i', '3' } , {'ì', 'i', '4'},
        {'ū', 'u', '1'}, {'ú', 'u', '2'},  {'ǔ', 'u', '3' } , {'ù', 'u', '4'},
        {'ǘ', 'v', '2'} ,{'ǚ', 'v', '3'},  {'ǜ', 'v', '4'},
        {'ń', 'n', '2'},  {'ň', 'n', '3'} , {'ǹ', 'n', '4'},{'ḿ', 'm', '2'}};
    private float snapDistance = 0.1f;
    /// <summary>
    /// Every subscribe and write call uses this service and characteristic pair.
    /// </summary>
    private string serviceUuid = "FFE0";
    private string characteristicUuid = "FFE1";

    void OnApplicationQuit()
    {
        if (bluetoothThread != null)
        {
            // Interrupt wakes the thread if it is blocked in a sleep or wait before Abort is
            // raised, and nulling the field makes a second shutdown call skip it.
            bluetoothThread.Interrupt();
            bluetoothThread.Abort();
            bluetoothThread = null;
        }
    }
    //初始化蓝牙
    public void InitBluetooth()
    {
        //用于调试的
        debug.text = string.Empty;
        // On success OnBluetoothInitialized runs, which then schedules the scan.
        BluetoothLEHardwareInterface.Initialize(true, false, new Action(OnBluetoothInitialized), IgnoreStatus);
    }
    private void LogJsonNode(string json)
    {
        AppendDebugLog("JSONNode");
    }
    private void OnNoOpMessage(string str)
    {
    }
    private static void IgnoreNotifyStatus(string address, string status)
    {
    }
    private static void IgnoreLogMessage(string message)
    {
    }
    private void OnPeripheralFound(string address, string name)
    {
        this.AppendDebugLog("已搜索到蓝牙设备" + name + " ; " + address);
       
        this.HandleRobotScanResult(name, address);
        
    }
    private void ShowLiftDialog() {

        drawState = 4;
        UIManager.GetInstance().ShowMessageBox("Scroll View", "HTTP Post isDone:", this.OnConfirmDialogOK, "HTTP Get isDone:", OnConfirmDialogCancel);

    }

    public void RescanBluetooth()
    {
        // Any scanState other than -1 makes this a no-op.
        if (this.scanState != -1)
            return;
        this.AppendDebugLog("初始化");
        // Each peripheral the scan reports goes to OnPeripheralFound, which passes its name and
        // address to HandleRobotScanResult.
        BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, OnPeripheralFound, LogConnectResult);
    }
    private void IgnoreDeviceData(string address, string characteristic, byte[] bytes)
    {
    }
    //订阅通知
    private void SubscribeNotifications()
    {
        // Incoming bytes on the subscribed characteristic arrive in OnBleDataReceived.
        BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(deviceAddress, serviceUuid, characteristicUuid, IgnoreSubscribeNotify, OnBleDataReceived);
    }
    //画线函数
    public void LoadOK(string str)
    {
        // Each inner list is one stroke and gets its own LineRenderer; null or empty groups are
        // skipped, so no empty renderer is created.
        List<List<Vector2>> ls = gcodeLoader.GetVectorGroups();
        for (int i = 0; i < ls.Count; ++i)
        {
            List<Vector2> vec2Ls = ls[i];
            if (vec2Ls == null || vec2Ls.Count < 1) { continue; }
            // Clones the target prefab at its own position, so every stroke inherits target's
            // settings before color and width are set.
            lineObject = Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.red, Color.blue);
            currentLine.SetWidth(0.01f, 0.01f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int j = 0; j < vec2Ls.Count; ++j)
            {
                // Maps loader units to world space: x/10 - 1 and y/10 + 1.9 on the ground plane.
                // For example, point (20, 5) becomes (1, 0, 2.4).
                Vector3 posVec3 = new Vector3(vec2Ls[j].x / 10f - 1f, 0f, vec2Ls[j].y / 10f + 1.9f);
                
                for (int k = 0; k < currentLine.positionCount; ++k)
                {
                    if (Vector3.Distance(currentLine.GetPosition(k), posVec3) < 0.01f)
                    {
                        continue;
                    }
                }
                // The vertex count grows by one for each point, so positions are written in the
                // same order the loader returned them.
                pointCount++;
                currentLine.SetVertexCount(pointCount);
                currentLine.SetPosition(pointCount - 1, posVec3);
            }
        }
    }
    public void DrawEnd()
    {
        lineIndex = 0;
        commandIndex = 0;
        drawState = 0;
        isDrawing = false;
        // Cancels any pending Invoke calls such as a queued DrawEnd or DoAction.
        base.CancelInvoke();
        // The LED command is built as a hex string and converted to bytes; the final true on the
        // write asks for a write with response.
        byte[] data = usbCom.HexToByte(usbCom.SetServoLed(0, 0));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, true, (characteristicUUID) =>
        {
            Debug.Log("Write Eend1111111111111");
        });
    }
    private void AppendDebugLog(string message)
    {
        // The debug text keeps the full history, while statusText below shows only the latest
        // message.
        debug.text = debug.text + ":\t" + message + "\n";
        // The UIHome_Debug Text is looked up once and cached; if that object is missing, the
        // lookup is repeated on the next call.
        if (statusText == null)
        {
            GameObject debugObj = GameObject.Find("UIHome_Debug");
            if (debugObj)
                statusText = debugObj.GetComponent<Text>();
        }
        if (statusText)
            statusText.text = message;
    }
    public void SetDrawKind(int kindPara)
    {
        // The int is cast without a range check; only SavedLines also clears the scene and reloads
        // stored lines.
        drawMode = (DrawMode)kindPara;
        if (drawMode == DrawMode.SavedLines)
        {
            this.DoClear();
            this.LoadLinePos();
        }
    }
    private void StopBluetoothThread()
    {
        if (bluetoothThread != null)
        {
            bluetoothThread.Interrupt();
            bluetoothThread.Abort();
            bluetoothThread = null;
        }
    }
    public void DoClear()
    {
        this.AppendDebugLog("准备完成！");
        // The loop bound comes from the LineDrawer cache, and Start makes lineRenderers that same
        // list, so the two counts match.
        for (int i = 0; i < LineDrawer.GetCachedInstance().GetAllLines().Count; i++)
        {
            DestroyImmediate(lineRenderers[i].gameObject);
        }
        lineRenderers.Clear();
        commandIndex = 0;
        lineIndex = 0;
        drawState = 0;
        currentFile = string.Empty;
        isDrawing = false;
        commandQueue.Clear();
        angleQueue.Clear();
        base.CancelInvoke();
        byte[] data = usbCom.HexToByte(usbCom.SetServoLed(0, 0));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, data, data.Length, true, (characteristicUUID) =>
        {
        });
    }
    private static void OnMessageBoxNo(GameObject go)
    {
        UIManager.GetInstance().CloseMessageBox(null);
        Debug.Log("Message Box click NO.");
    }
    
    /// <summary>
    /// Must run before any drawing, because it sets usbCom, voiceManager and lineRenderers, which
    /// the other methods use without null checks.
    /// </summary>
    void Start()
    {
        if (armKind == 1) {
            armPosition = new Vector3(110f, 135f, 90f);
        }
        else if (armKind == 2)
        {
            armPosition = new Vector3(105f, 60f, 120f);
        }
        else if (armKind == 3)
        {
            armPosition = new Vector3(90f, 135f, 110f);
        }
        // usbCom is read straight off GameManager, while voiceManager below is only taken if the
        // object is found.
        usbCom = GameObject.Find("GameManager").GetComponent<UsbCom>();
        GameObject tempvtmObj = GameObject.Find("GameManager");
        if (tempvtmObj)
            voiceManager = tempvtmObj.GetComponent<VoiceManager>();
        lineRenderers = LineDrawer.GetCachedInstance().GetAllLines();
        // Both tables stream as coroutines, so GetStrokeChar and GetStringValueD see nothing until
        // loading finishes.
        StartCoroutine(this.pinyinTable.StreamResourceTextG("pinyin", null));
        StartCoroutine(this.strokeTable.StreamResourceTextG("bihua", this.OnNoOpMessage));
        InitBluetooth();
        LoadLinePos();
        // A fully transparent color hides the debug text while it keeps collecting messages.
        debug.color = new Color(0f, 0f, 0f, 0f);
    }
    
    private void OnNewDeviceInfo(string address, string name, int rssi, byte[] advertisingData)
    {
        this.AppendDebugLog("新信息" + name + " ; " + address);
        if (advertisingData != null)
        {
            // Advertising bytes are logged as hex only when the device sent some.
            BluetoothLEHardwareInterface.Log(string.Format("Device: {0} RSSI: {1} Data Length: {2} Bytes: {3}", new object[] { name, rssi, advertisingData.Length, usbCom.ByteToHex(advertisingData) }));
        }
    }
    
    public void SetLoadDrawMode(int kindPara)
    {
        drawMode = (DrawMode)kindPara;
        // Level4 starts drawing before the stored line positions are loaded.
        if (drawMode == DrawMode.Level4)
        {
            this.BeginDrawing();
            this.LoadLinePos();
        }
    }

    //使模型跟随路径原理运行
    private void UpdateRunObject()
    {
       
        // Hand-drawing mode never moves runObj automatically.
        if (drawMode == DrawMode.HandDraw) {
            return;
        }
        if (isDrawing)
        {
            Vector3 startvec3 = new Vector3();
            Vector3 nextvec3 = new Vector3();
            // PlayerPrefs.GetFloat returns 0 for a missing key, and the check below then falls
            // back to 3.
            speed = PlayerPrefs.GetFloat("speed");
            if (speed < 0.0001)
            {
                speed = 3f;
            }
            if (lineRenderers.Count > 0 && lineRenderers[lineIndex] != null && lineRenderers[lineIndex].positionCount > 0)
            {
                // Once every point of the stroke is traced, commandIndex resets and state 4 lifts
                // the pen; GetPosition(0) below then reads a valid index.
                if (commandIndex >= lineRenderers[lineIndex].positionCount)
                {
                    commandIndex = 0;
                    drawState = 4;
                    retryCount = 0;
                }
                Vector3 vec3 = lineRenderers[lineIndex].GetPosition(commandIndex);
                // startvec3 holds the point two ahead and nextvec3 the point two behind; near
                // either end they stay zero vectors, which turns off the corner test in state 3.
                if (commandIndex < lineRenderers[lineIndex].positionCount - 2){
                    startvec3 = lineRenderers[lineIndex].GetPosition(commandIndex + 2);
                }
                if (commandIndex > 2)
                {
                    nextvec3 = lineRenderers[lineIndex].GetPosition(commandIndex - 2);
                }
                vec3.y = 0f;
                float distance = 10;
                // States: 1 travels above the stroke start at y 0.4, 2 lowers to the surface, 3
                // traces points, 4 lifts and moves to the next stroke, 5 hovers over the last
                // point, and 6 or higher waits.
                switch (drawState)
                {
                    case 1:
                        vec3.y = 0.4f;
                        // The Lerp factor is the inverse distance divided by half the speed, so
                        // runObj speeds up as it nears the target. For example, with distance 0.5
                        // and speed 4, the factor is 2 / 2 = 1 times deltaTime, and Vector3.Lerp
                        // clamps any factor above 1.
                        distance = 1 / Vector3.Distance(runObj.transform.position, vec3);
                        distance /= (speed/2);
                        runObj.transform.position = Vector3.Lerp(runObj.transform.position, vec3, Time.deltaTime * distance);
                        if (Vector3.Distance(runObj.transform.position, vec3) < 0.001f)
                        {
                            drawState = 2;
                        }
                        break;

                    case 2:
                        distance = 1 / Vector3.Distance(runObj.transform.position, vec3);
                        distance /= (speed);
                        runObj.transform.position = Vector3.Lerp(runObj.transform.position, vec3, Time.deltaTime * distance);
                        if (Vector3.Distance(runObj.transform.position, vec3) < 0.001f)
                        {
                            drawState = 3;
                            //语音
                            if (commandIndex == 0) {
                                string tempStr = this.GetStrokeChar(lineIndex);
                                if (tempStr != string.Empty && tempStr != string.Empty)
                                {
                                    voiceManager.Play("bihua/" + tempStr, 0, false);
                                }
                            }
                        }
                        break;
                    case 3:
                        distance = 1 / Vector3.Distance(runObj.transform.position, vec3);
                        // A tight turn is one where the points two behind and two ahead are within
                        // 0.2 and GetJointAngle has a magnitude under 100. There the speed is
                        // raised fivefold and the pen is lifted by 0.08.
                        if (vec3 != Vector3.zero && nextvec3 != Vector3.zero && startvec3 != Vector3.zero
                            && Vector3.Distance(nextvec3, startvec3) < 0.2 && vec3 != nextvec3 && Math.Abs(GetJointAngle(vec3, nextvec3, startvec3)) < 100f)
                        {
                            speed *= 5f;
                            vec3.y = vec3.y + 0.08f;
                        }
                        //收尾做减速
                        else if (commandIndex >= (lineRenderers[lineIndex].positionCount - lineRenderers[lineIndex].positionCount / 4 - 1))
                        {
                            // Across the last quarter of points, speed is multiplied by 5 minus
                            // the points left. With 20 points, commandIndex 19 gives times 4, but
                            // index 14 gives 5 - 6 = -1, and the negative result is then reset to
                            // 1.
                            speed *= 5f - (lineRenderers[lineIndex].positionCount - commandIndex);
                        }

                        if (speed < 0f) { speed = 1f; }
                        this.lastPoint=vec3;
                        distance /= (speed/2);
                        runObj.transform.position = Vector3.Lerp(runObj.transform.position, vec3, Time.deltaTime * distance);
                        if (Vector3.Distance(runObj.transform.position, vec3) < 0.001f)
                        {
                            // The point index advances only once runObj is within 0.001 of the
                            // point, so one point can take several calls.
                            commandIndex++;
                            
                        }
                        break;
                    case 4:
                        Vector3 tmpVec3 = new Vector3(this.lastPoint.x, 0.4f, this.lastPoint.z+ 0.15f);
                        distance = 1 / Vector3.Distance(runObj.transform.position, tmpVec3);
                        distance /= speed;
                        runObj.transform.position = Vector3.Lerp(runObj.transform.position, tmpVec3, Time.deltaTime * distance);
                        if (Vector3.Distance(runObj.transform.position, tmpVec3) < 0.01f)
                        {
                            retryCount = 0;
                            if (lineIndex < lineRenderers.Count-1) {
                                // When the OneStep preference is 1, the next stroke waits for the
                                // continue dialog instead of starting at once.
                                if (PlayerPrefs.GetInt("OneStep") == 1)
                                {
                                    this.ShowContinueDialog();
                                }
                                else
                                {
                                    drawState = 1;
                                    lineIndex++;
                                }
                            }else
                            {
                                drawState = 5;
                                this.AppendDebugLog("路径计算完成！");
                                // DrawEnd runs 0.1 s later, so the final TTS below starts while
                                // the state is still 5.
                                Invoke("DrawEnd", 0.1f);
                                voice voiceObj = GameObject.Find("GameManager").GetComponent<voice>();
                                if (currentFile != null && currentFile != string.Empty) {
                                    // The spoken text is the shiyi1 entry of currentFile in the
                                    // stroke table; it is skipped when that entry is empty.
                                    string tempStr = this.strokeTable.GetStringValueD(currentFile,"shiyi1");
                                  
                                    if (tempStr != string.Empty) {
                                        voiceObj.PlayTTS(tempStr);
                                    } 
                                }
                            }
                        }
                        break;

                    case 5:
                        tmpVec3 = new Vector3(this.lastPoint.x, 0.4f, this.lastPoint.z);
                        distance = 1 / Vector3.Distance(runObj.transform.position, tmpVec3);
                        distance /= (speed/2);
                        runObj.transform.position = Vector3.Lerp(runObj.transform.position, tmpVec3, Time.deltaTime * distance);
                        if (Vector3.Distance(runObj.transform.position, tmpVec3) < 0.05f)
                        {
                            if (lineIndex < lineRenderers.Count - 1)
                            {
                                drawState = 1;
                                lineIndex++;
                                this.AppendDebugLog("继续计算路径！");
                            }else
                            {
                                retryCount = 0;
                            }
                        }
                        break;
                    case 6:
                        break;
                }
            }
        }
        else
        {
            // When not drawing, runObj heads back to the rest point (0, 0.3, 2.3).
            Vector3 tmpVec3 = new Vector3(0.0f, 0.3f, 2.3f);
            float distance = 1 / Vector3.Distance(runObj.transform.position, tmpVec3);
            distance /= (0.5f);
            runObj.transform.position = Vector3.Lerp(runObj.transform.position, tmpVec3, Time.deltaTime * distance);
            // Only state 6 triggers the servo send on arrival, and moving to state 7 stops it
            // repeating on later calls.
            if (Vector3.Distance(runObj.transform.position, tmpVec3) < 0.05f
                && drawState == 6)
            {
              
                this.SendServoQueue();
                drawState = 7;
                Invoke("DoAction", 0.01f);
            }
        }
    }
    private static void IgnoreCharacteristicNotify(string address, string characteristic)
    {
    }
    private void OnBluetoothInitialized()
    {
        this.AppendDebugLog("蓝牙初始化成功!");
        // ScanBluetooth is started by name through Invoke, after a 0.1 s delay.
        Invoke("ScanBluetooth", 0.1f);
    }
    private static void IgnoreSubscribeNotify(string address, string characteristic)
    {
    }
    private void AppendDebugText(string message)
    {
        // Wraps the message between two fixed strings in the debug history, and statusText still
        // shows only the bare message.
        debug.text = debug.text + "UIHome_User" + message + "没有识别出信息";
        if (statusText == null)
        {
            GameObject debugObj = GameObject.Find("UIHome_Debug");
            if (debugObj)
                statusText = debugObj.GetComponent<Text>();
        }
        if (statusText)
            statusText.text = message;
    }
    private void AbortBluetoothThread()
    {
        if (bluetoothThread != null)
        {
            bluetoothThread.Interrupt();
            bluetoothThread.Abort();
            bluetoothThread = null;
        }
    }
}
