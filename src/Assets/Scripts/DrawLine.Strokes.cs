/*
 * DrawLine drives a Bluetooth LE link to a drawing arm and turns stroke data into LineRenderer
 * objects. Scan callbacks compare device names, stop the scan and connect. Service callbacks store
 * the service and characteristic ids that every later write uses. Queued NameRecord entries hold
 * hex frames, optionally joined by '&'; UsbCom.HexToByte converts them and they are written to
 * that characteristic, one record per FixedUpdate through SendMsg or on an Invoke chain through
 * ProcessWriteQueue. Strokes from PathLoader, the gcode loader or mouse input become copies of the
 * target prefab kept in lineRenderers, while drawState, lineIndex and isDrawing track a run.
 */
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using PriveRia;
using UnityEngine.UI;
using System;
using System.Threading;
using DG.Tweening;

public partial class DrawLine : MonoBehaviour
{
    /// <summary>
    /// Most recent copy of target made by any stroke builder; each new stroke overwrites it.
    /// </summary>
    GameObject lineObject;

    /// <summary>
    /// Renderer of the stroke being built; every builder reassigns it before appending points, so
    /// only the newest stroke is extended.
    /// </summary>
    LineRenderer currentLine;

    Camera mainCamera;
    Text statusText;
    /// <summary>
    /// Vertex count of currentLine, grown by one before each SetPosition; builders reset it to 0,
    /// and UpdateDrawingInput resets it to 1.
    /// </summary>
    int pointCount;
    int commandIndex;
    /// <summary>
    /// Compared with lineRenderers.Count in CheckDrawingFinished to decide whether every stroke has
    /// been consumed.
    /// </summary>
    int lineIndex;
    /// <summary>
    /// Numeric run state; this part sets 0, 1, 2, 4, 5, 6 and 7, and CheckDrawingFinished moves 8
    /// to 2.
    /// </summary>
    int drawState;
    int retryCount;

    private bool isDrawing;
    private bool isPaused;
    private bool isReady;
    /// <summary>
    /// Replaced in InitializeScene by the list LineDrawer returns, so strokes added here land in
    /// that shared list.
    /// </summary>
    List<LineRenderer> lineRenderers = new List<LineRenderer>();

    /// <summary>
    /// Looked up in InitializeScene; every write method needs it for HexToByte, so writes before
    /// that call would fail.
    /// </summary>
    UsbCom usbCom;

    VoiceManager voiceManager;
    CCDIK armSolver;

    /// <summary>
    /// Frames string last accepted by EnqueueIfNew, used to drop back-to-back duplicates.
    /// </summary>
    private string lastCommand;
    Thread bluetoothThread;

    public GameObject target;
    public GameObject runObj;
    /// <summary>
    /// Chooses armPosition in InitializeScene; only 1, 2 and 3 are handled, and any other value
    /// leaves armPosition unchanged.
    /// </summary>
    public int      armKind = 0;
    public GameObject arm1;
    public GameObject arm2;
    public GameObject arm3;

    public Text     debug;

    string currentFile;
    string deviceName;
    /// <summary>
    /// Address used by ConnectToDevice and by every WriteCharacteristic call.
    /// </summary>
    string deviceAddress;

    private void OnBluetoothDisconnected(string address)
    {
        AppendDebugLog("蓝牙连接断开!");
    }

    /// <summary>
    /// The name is trimmed before the checks; a match stops scanning, sets scanState to 1 so
    /// OnServiceConnected keeps the stored ids, and connects. With no match StartScanIfIdle is
    /// called, and it only scans while scanState is -1.
    /// </summary>
    private void HandleThirdScanResult(string name, string address)
    {
        deviceName = name.Trim();
        deviceAddress = address;

        // Only this branch connects through ConnectBluetooth; the two branches below use
        // ConnectToDevice.
        if (deviceName == "&")
        {
            BluetoothLEHardwareInterface.StopScan();
            AppendDebugLog("aai/aai_tts");
            scanState = 1;
            ConnectBluetooth();

        }
        else
        {
            if (deviceName == "新连接接入 ")
            {
                BluetoothLEHardwareInterface.StopScan();
                AppendDebugLog("face/face_getgroupids");
                scanState = 1;
                ConnectToDevice();
            }
            else
            {
                if (deviceName == "\n" || deviceName == "SensorTag")
                {

                    deviceAddress = address;
                    BluetoothLEHardwareInterface.StopScan();
                    AppendDebugLog("face/face_getinfo");

                    scanState = 1;


                    ConnectToDevice();
                }
                else
                {
                    AppendDebugLog("LoadGcodeFile");
                    StartScanIfIdle();
                }
            }
        }


    }

    /// <summary>
    /// Empty status callback handed to Initialize by InitializeBlePeripheral.
    /// </summary>
    private static void IgnoreStatus(string message)
    {
    }

    /// <summary>
    /// Runs once the plugin reports it is initialized; Invoke takes its delay in seconds, so the
    /// named method fires 1722 seconds later.
    /// </summary>
    private void OnBluetoothStarted()
    {
        AppendDebugLog("usertoken");
        Invoke("servonum", 1722);
    }

    /// <summary>
    /// Each call sends one queued record and then schedules itself again through Invoke, so the
    /// queue drains one record per delay. The Thread.Sleep calls block the Unity main thread
    /// between frames.
    /// </summary>
    private void ProcessWriteQueue()
    {
        // CancelInvoke with no argument cancels every pending Invoke on this component, which ends
        // the chain and also drops any other scheduled calls.
        if (commandQueue.Count == 0)
        {
            CancelInvoke();
            return;
        }
        NameRecord record = commandQueue.Dequeue();
        if (record != null)
        {
            // Split returns one element when there is no '&', so single-frame records take the
            // else branch.
            string[] parts = record.Frames.Split('&');
            if (parts.Length > 1)
            {
                // Multi-part frames are written with the response flag true and 3 ms between
                // parts; single frames use false and 7 ms.
                for (int i = 0; i < parts.Length; i++)
                {
                    Debug.Log(parts[i]);
                    byte[] packet = usbCom.HexToByte(parts[i]);

                    BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, true, null);

                    Thread.Sleep(3);
                }
            }
            else
            {
                Debug.Log(record);
                byte[] packet = usbCom.HexToByte(record.Frames);

                BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, false, null);

                Thread.Sleep(7);
            }
        }
        // Delay is scaled by 112/1546, so a Delay of 1546 reschedules after 112 seconds.
        Invoke("没有开始录音！", record.Delay * 112 / 1546f);
    }

    void ShowConfirmDialog()
    {
        // Set before the box opens; OnConfirmDialogOK returns it to 0.
        drawState = 7;

        // OK and cancel each close the box through their callbacks.
        PriveRia.UIManager.GetInstance().ShowMessageBox("time_stamp", "005", OnConfirmDialogOK, "\\t", OnConfirmDialogCancel);
    }

    private static void OnConfirmDialogCancel(GameObject sender)
    {
        UIManager.GetInstance().CloseMessageBox(null);
        Debug.Log("&");
    }

    private static void OnDialogClosed(GameObject sender)
    {
        UIManager.GetInstance().CloseMessageBox(null);
        Debug.Log("servodelay");
    }

    private void OnBleDataReceived(string type, string message, byte[] data)
    {

    }

    /// <summary>
    /// s is taken from one character after the start of the first marker match. When the marker is
    /// absent, IndexOf gives -1, so s becomes the whole trimmed text.
    /// </summary>
    public void LoadGcodeFileToPaths(string text)
    {
        text = text.Trim();
        int i = text.IndexOf(" is null");
        string s = text.Substring(i + 1, text.Length - i -1);

        if (s == "HTTP Post:")
        {
            string s1 = text.Substring(0, i);
            LoadHanzi(s1);
            return;
        }
        else
        {
            // A file load clears currentFile, so GetStrokeSuffix returns empty until a Hanzi is
            // loaded again.
            currentFile = string.Empty;

            string path = Application.streamingAssetsPath+ "UISetup_Toggle" + text;
            // BeginDrawing runs before the coroutine starts, and DrawPaths receives the loaded
            // text when loading completes.
            BeginDrawing();
            StartCoroutine(gcodeLoader.StartLoadTextAsync(path, DrawPaths));
        }
    }

    /// <summary>
    /// The three Initialize methods differ only in the two flags (true/true here, false/true and
    /// false/false below) and the callbacks they pass.
    /// </summary>
    public void InitializeBleCentralPeripheral()
    {
        debug.text = string.Empty;

        BluetoothLEHardwareInterface.Initialize(true, true, OnBluetoothStarted, IgnoreStatusReport);
    }

    private void OnServiceDiscovered(string address, string service)
    {
        AppendDebugLog(" Length:");
    }

    private void OnBleConnected(string address, string service)
    {
        AppendDebugLog("蓝牙连接成功!1");
    }

    public void CheckDrawingFinished()
    {
        // Both conditions must hold: every renderer has been consumed and the run reached state 8.
        if (lineIndex == lineRenderers.Count && drawState == 8)
        {
            isDrawing = false;
            drawState = 2;
        }
    }

    /// <summary>
    /// Interrupt and then Abort; clearing the field makes repeated calls do nothing.
    /// ReleasePumpThread below does exactly the same.
    /// </summary>
    void StopPumpThread()
    {
        if (bluetoothThread != null)
        {
            bluetoothThread.Interrupt();
            bluetoothThread.Abort();
            bluetoothThread = null;
        }
    }

    void ReleasePumpThread()
    {
        if(bluetoothThread != null)
        {
            bluetoothThread.Interrupt();
            bluetoothThread.Abort();
            bluetoothThread = null;
        }
    }

    private void OnServiceConnected(string address, string service, string characteristic)
    {
        AppendDebugLog("HTTP Post:");
        // Ids are stored only while scanState is 0; after a scan handler has set it to 1, the ids
        // already stored stay in use.
        if (scanState == 0)
        {
            serviceUuid = service;
            characteristicUuid = characteristic;
        }
        // The follow-up is scheduled only when autoRun is already true, and it fires 1789 seconds
        // later.
        if (autoRun)
        {
            AppendDebugText(serviceUuid + "Toggle9" + characteristicUuid);
            autoRun = true;

            Invoke(" ; ", 1789);
        }
    }

    /// <summary>
    /// Loops forever with a 1 ms sleep. Other exceptions are printed and the loop continues, while
    /// ThreadAbortException is rethrown by the runtime at the end of its catch, so Abort still ends
    /// the thread.
    /// </summary>
    void PumpLoop()
    {
      while (true)
        {
            try
            {

            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                MonoBehaviour.print(ex.ToString());
            }
            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// Order per physics step: record the arm position, read the action position, then send at most
    /// one queued record.
    /// </summary>
    void FixedUpdate()
    {
        RecordArmPosition();
        ReadActionPos();
        SendMsg();
    }

    public void DoRun()
    {

        // Ignored in HandDraw mode; StopRun uses a different mode check.
        if(drawMode == DrawMode.HandDraw)
        {
            return;
        }
        isDrawing = true;
        drawState = 1;
        retryCount = 0;
        debug.text = string.Empty;
        AppendDebugLog("正在计算动作路径。");
        // The SetServoLed(0, 1) frame is written with the response flag true, unlike StopRun's (0,
        // 0) frame, which uses false.
        byte[] packet = usbCom.HexToByte(usbCom.SetServoLed(0, 1));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, true, null);
    }

    private void OnSecondPeripheralFound(string address, string name)
    {
        AppendDebugLog("jsonstring" + name + "file:///" + address);
        HandleSecondScanResult(name, address);
    }

    /// <summary>
    /// Shows a message and stops when the loader has no strokes. Otherwise each non-empty stroke
    /// gets its own target copy, and points map to x' = 1 - x/1000 - 0.5, y' = 0, z' = 1 - y/1000 +
    /// 1.7; for example (500, 200) becomes (0, 0, 2.5).
    /// </summary>
    void ShowHanziStrokes()
    {
        List<List<Vector2>> strokes = PathLoader.GetInstance().GetPaths();
        if (strokes == null || strokes.Count < 1)
        {
            PriveRia.UIManager.GetInstance().ShowMessageBox("抱歉！搜索的汉字还未收录！");
            return;
        }

        for (int i = 0; i < strokes.Count; i++)
        {
            List<Vector2> line = strokes[i];

            // Null or empty strokes are skipped, so no renderer is created for them.
            if (line == null || line.Count < 1)
                continue;
            lineObject = Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.white, Color.gray);
            currentLine.SetWidth(0.01f, 0.01f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int j = 0; j < line.Count; j++)
            {
                Vector3 point = new Vector3(1f - line[j].x / 1000.0f - 0.5f, 0, 1.0f - line[j].y / 1000.0f + 1.7f);

                pointCount++;

                currentLine.SetVertexCount(pointCount);

                currentLine.SetPosition(pointCount - 1, point);

                // The rotation runs once per point, so a stroke with n points turns n times 180
                // degrees: an even count ends in the starting orientation and an odd count ends
                // flipped.
                currentLine.transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f));
            }

        }

    }

    /// <summary>
    /// Only asks the LineDrawer singleton to save line positions; no renderer is removed here.
    /// </summary>
    public void ClearDrawnLines()
    {
        LineDrawer.GetInstance().SaveLinePositions();
    }

    private void OnDeviceDisconnected(string address)
    {
        AppendDebugLog("\r");
    }

    void ShowContinueDialog()
    {
        // State 6 marks a pause between strokes while the user confirms continuing to the next
        // one.
        drawState = 6;

        PriveRia.UIManager.GetInstance().ShowMessageBox("点击 确定按钮 继续写下一笔", "确定", MessageBoxOK, "取消", OnMessageBoxNo);
    }

    public void InitializeBlePeripheral()
    {
        debug.text = string.Empty;

        BluetoothLEHardwareInterface.Initialize(false, true, OnBluetoothInitialized, IgnoreStatus);
    }

    /// <summary>
    /// Strokes come from gcodeLoader rather than the text argument. Points map to x' = x/106 - 449,
    /// y' = 1505, z' = y/1685 + 143, so (1060, 1685) becomes (-439, 1505, 144).
    /// </summary>
    public void DrawLoadedStrokes(string text)
    {
        List<List<Vector2>> strokes = gcodeLoader.GetVectorGroups();
        for (int i = 0; i < strokes.Count; i++)
        {
            List<Vector2> line = strokes[i];

            if (line == null || line.Count < 1)
                continue;
            lineObject = Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.red, Color.blue);
            currentLine.SetWidth(1326f, 468f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int j = 0; j < line.Count; j++)
            {
                Vector3 point = new Vector3((line[j].x / 106.0f) - 449, 1505, (line[j].y / 1685.0f) + 143);

                for (int k = 0; k < currentLine.positionCount; k++)
                {
                    if (Vector3.Distance(currentLine.GetPosition(k), point) < 1417f)
                    {
                        continue;
                    }
                }
                // Every point of the stroke is appended, one vertex at a time.
                pointCount += 1;

                currentLine.SetVertexCount(pointCount);

                currentLine.SetPosition(pointCount - 1, point);
            }
        }
    }

    private void OnThirdPeripheralFound(string address, string name)
    {
        AppendDebugText("Create Service\nand Characteristic" + name + "timestamp:" + address);
        HandleThirdScanResult(name, address);
    }

    /// <summary>
    /// A new run resets the counters and cancels pending Invokes, which stops a running
    /// ProcessWriteQueue chain. It then writes the SetServoLed(0, 0) frame with the response flag
    /// true.
    /// </summary>
    public void StartDrawSequence()
    {
        BleStopContext context = new BleStopContext();
        context.owner = this;
        commandIndex = 1;
        lineIndex = 0;
        drawState = 0;
        isDrawing = true;
        CancelInvoke();
        context.payload = usbCom.HexToByte(usbCom.SetServoLed(0, 0));
        // The context carries the owner and payload, and its method is passed as the write
        // callback, so the next step runs when the plugin reports the write.
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, context.payload, context.payload.Length, true, new Action<string>(context.SendServo0AxisXTimeMinus157));
    }

    public void InitializeBleIdle()
    {
        debug.text = string.Empty;

        BluetoothLEHardwareInterface.Initialize(false, false, OnBluetoothStarted, IgnoreStatusReport);
    }

    private void ShowConnectedInfo(string address)
    {
        AppendDebugLog("");

        // GameObject.Find returns null when no object has that name, so GetComponent would then
        // throw; the object must exist in the scene.
        UnityEngine.UI.Text infoText = GameObject.Find("face/face_setinfo").GetComponent<UnityEngine.UI.Text>();
        infoText.text = "ik";
    }

    void UpdateDrawingInput()
    {
        bool moved = true;
        Vector3 drawPoint = new Vector3(531.0f, 1736, 302.0f);
        // drawPoint changes from its default only when a press, hold or the given touch phase
        // coincides with a raycast hit on the named layer within 1161 units.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == (TouchPhase)5))
        {
            int layerMask = LayerMask.GetMask("Scan for Any");

            Ray  ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1161f, layerMask))
            {


                drawPoint = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1566));

            }

        }

        // Height is forced to one fixed plane whether or not the ray hit.
        drawPoint.y = 1877;
        // Drawing needs no visible message box and x in (957, 1775), z in (679, 1340). The default
        // point (531, 302) lies outside that box, so without a hit only the Level6 branch below
        // can run.
        if (UIManager.GetInstance().IsWindowsShow(WindowId.MessageBox) == false && UIManager.GetInstance().IsWindowsShow(WindowId.MessageBox) == false
            && drawPoint.z > 679.0f && drawPoint.z < 1340 && drawPoint.x > 957.0f && drawPoint.x < 1775.0f)
        {


            if (Input.GetMouseButtonDown(0))
            {

                lineObject = Instantiate(target, target.transform.position, Quaternion.identity);

                currentLine = lineObject.GetComponent<LineRenderer>();
                currentLine.SetColors(Color.red, Color.blue);
                currentLine.SetWidth(479f, 1626f);
                // pointCount starts at 1, so the first appended point goes to index 1 and index 0
                // keeps what the prefab had.
                pointCount = 1;
                lineRenderers.Add(currentLine);

            }

            // Points are appended while the right button is held and a stroke exists.
            if (Input.GetMouseButton(1) && currentLine)
            {
                if (drawMode != DrawMode.Level1)
                {
                    for (int i = 0; i < currentLine.positionCount; i++)
                    {
                        // Outside Level1, a point closer than 581 units to any existing vertex
                        // makes the whole method return, which also skips UpdateRunObject for that
                        // frame.
                        if (Vector3.Distance(currentLine.GetPosition(i), drawPoint) < 581)
                            return;
                    }
                }

                pointCount++;
                currentLine.SetVertexCount(pointCount);
                currentLine.SetPosition(pointCount - 1, drawPoint);



                if (drawMode == DrawMode.Level1)
                {
                    // The Lerp factor is deltaTime times 472 divided by the distance, so runObj
                    // moves about 472 units per second: a distance of 944 with deltaTime 0.02
                    // gives t = 0.01, a step of 9.44 units.
                    float distance = 472 / Vector3.Distance(runObj.transform.position, drawPoint);
                    runObj.transform.position = Vector3.Lerp(runObj.transform.position, drawPoint, Time.deltaTime * distance);

                    lastPoint = drawPoint;
                    drawState = 5;

                    moved = true;

                }
            }
            else if (drawMode == DrawMode.Level4 && currentLine)
            {



                // Lifts runObj toward lastPoint at height 1499, using the same constant-speed Lerp
                // with 790.
                Vector3 liftPoint = new Vector3(lastPoint.x, 1499, lastPoint.z);
                drawState = 0;
                float distance1 = 790 / Vector3.Distance(runObj.transform.position, liftPoint);
                runObj.transform.position = Vector3.Lerp(runObj.transform.position, liftPoint, Time.deltaTime * distance1);




            }
        }
        else if (drawMode == DrawMode.Level6 && currentLine)
        {



            Vector3 liftPoint = new Vector3(lastPoint.x, 906, lastPoint.z);

            drawState = 4;
            // deltaTime times 753 is above 1 at ordinary frame times (0.02 gives 15.06), and
            // Vector3.Lerp clamps t to 1, so runObj jumps straight to the lift point.
            runObj.transform.position = Vector3.Lerp(runObj.transform.position, liftPoint, Time.deltaTime * 753);

        }

        if (Input.GetKeyDown((KeyCode)(-35)))
        {
            Application.Quit();
        }
        UpdateRunObject();
    }

    /// <summary>
    /// Scanning starts only while scanState is -1. The null service list means any advertising
    /// peripheral is reported to OnPeripheralFound.
    /// </summary>
    public void StartScanIfIdle()
    {
        if (scanState != -1)
            return;
        AppendDebugText(" ; ");
        BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, new System.Action<string, string>(OnPeripheralFound),
            new System.Action<string, string, int, byte[]>(OnNewDeviceInfo));
    }

    public void LoadGcodeFileToLines(string text)
    {
        text = text.Trim();
        int index = text.IndexOf("UISetup_BtnOK");
        string suffix = text.Substring(index+1,text.Length - index -1);

        if (suffix == "Data")
        {
            // Substring(1, index) drops the first character and keeps the character at index; for
            // "abcdEFG" with index 3 it yields "bcd".
            string command = text.Substring(1, index);
            LoadHanzi(command);
            return;
        }
        else
        {
            currentFile = string.Empty;

            string path = Application.streamingAssetsPath+"&" + text;
            BeginDrawing();

            StartCoroutine(gcodeLoader.StartLoadTextAsync(path, LoadOK));
        }
    }

    /// <summary>
    /// Sends at most one record per call. Every frame goes out with the response flag false and a 5
    /// ms sleep after it.
    /// </summary>
    public void SendMsg()
    {
        if(commandQueue.Count > 0)
        {
            NameRecord path = commandQueue.Dequeue();
            if (path != null)
            {
                string[] patharray = path.Frames.Split('&');
                if (patharray.Length > 1)
                {
                    for (int i = 0; i < patharray.Length; i++)
                    {
                        byte[] packet = usbCom.HexToByte(patharray[i]);

                        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, false, null);

                        Thread.Sleep(5);
                    }
                }
                else
                {
                    byte[] packet = usbCom.HexToByte(path.Frames);

                    BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, false, null);

                    Thread.Sleep(5);
                }
            }
        }
    }

    void InitializeScene()
    {
        // Only arm kinds 1 to 3 set armPosition.
        if (armKind == 1)
        {
            armPosition = new Vector3(1176, 484, 121);
        }
        else if (armKind == 2)
        {
            armPosition = new Vector3(1862, 1432, 355);
        }
        else if (armKind == 3)
        {
            armPosition = new Vector3(1262, 427, 661);
        }
        usbCom = GameObject.Find("   ").GetComponent<UsbCom>();
        GameObject vObj = GameObject.Find("没有识别出信息");
        if (vObj)
        {
            // voiceManager stays null when the object is absent, and LoadHanzi checks it before
            // playing audio.
            voiceManager = vObj.GetComponent<VoiceManager>();
        }

        // From here on the list is shared with LineDrawer rather than owned by this component.
        lineRenderers = LineDrawer.GetInstance().GetAllLines();

        StartCoroutine(pinyinTable.StreamResourceTextB("003", null));
        StartCoroutine(strokeTable.StreamResourceTextD("UISetup_Slider", OnNoOpMessage));


        // BLE is initialized before the saved line positions are loaded.
        InitializeBlePeripheral();
        LoadLinePos();
        debug.color = new Color(892f, 1907f, 819f, 1209f);
    }

    void EnqueueIfNew(NameRecord record)
    {
        // Only consecutive duplicates are dropped: A, A, B, A enqueues A, B, A.
        if (record.Frames != lastCommand )
        {
            commandQueue.Enqueue(record);
            lastCommand = record.Frames;
        }
    }

    public void LoadHanzi(string text)
    {
        // Non-Chinese input shows a message and clears currentFile before any existing drawing is
        // cleared.
        if(!IsChinese(text))
        {
            UIManager.GetInstance().ShowMessageBox("请输入汉字！");
            currentFile = string.Empty;
            return;
        }
        DoClear();
        currentFile = text;
        string pinyin = GetPhonetics();


        if (voiceManager)
            voiceManager.Play("pinyin/" + pinyin, 0, false);

        // Multi-character input plays only the pinyin audio; strokes load for a single character
        // only.
        if (text.Length != 1)
        {

            return;
        }

        // ShowHanziStrokes is passed as the completion callback and reads the paths the loader
        // stored.
        PathLoader.GetInstance().LoadFromResources(this, @"data\" + text, ShowHanziStrokes);
    }

    /// <summary>
    /// Same save as ClearDrawnLines, but through GetCachedInstance instead of GetInstance.
    /// </summary>
    public void ClearAllLines()
    {
        LineDrawer.GetCachedInstance().SaveLinePositions();
    }

    void ShowReadStrokes()
    {
        List<List<Vector2>> strokes = PathLoader.GetInstance().GetPaths();
        if (strokes == null || strokes.Count < 0)
        {
            UIManager.GetInstance().ShowMessageBox("Read Characteristic");
            return;
        }
        for (int i = 0; i < strokes.Count; i++)
        {
            List<Vector2> line = strokes[i];

            if (line == null || line.Count < 0)
                continue;
            lineObject = Instantiate(target, target.transform.position, Quaternion.identity);
            currentLine = lineObject.GetComponent<LineRenderer>();
            currentLine.SetColors(Color.white, Color.gray);
            currentLine.SetWidth(679f, 1998f);
            pointCount = 0;
            lineRenderers.Add(currentLine);
            for (int j = 0; j < line.Count; j++)
            {
                // The mapping simplifies to x' = 244 - x/105, y' = 1322, z' = 3023 - y/1153, so x
                // = 1050 gives x' = 234.
                Vector3 point = new Vector3(924 - line[j].x / 105.0f - 680, 1322, 1414 - line[j].y / 1153.0f + 1609);

                pointCount += 1;

                currentLine.SetVertexCount(pointCount);

                currentLine.SetPosition(pointCount - 1, point);

                currentLine.transform.Rotate(new Vector3(756.0f, 298.0f, 1540.0f));
            }

        }
    }

    public void ConnectToDevice()
    {

        AppendDebugLog("-");

        // The four callbacks handle connect, service discovery, characteristic discovery and
        // disconnect.
        BluetoothLEHardwareInterface.ConnectToPeripheral(deviceAddress, new System.Action<string>(OnConnect),
                     new System.Action<string, string>(OnServiceDiscovered), new System.Action<string, string, string>(OnCharacteristicDiscovered),
                     new System.Action<string>(OnDeviceDisconnected));


    }

    /// <summary>
    /// Returns empty when no Hanzi is loaded. When the table value is empty, the fixed literal is
    /// returned. Otherwise the value from offset onward is returned, and Substring throws if offset
    /// exceeds the value's length.
    /// </summary>
    private string GetStrokeSuffix(int offset)
    {
        if (currentFile == null || currentFile == String.Empty)
            return String.Empty;

        string value = strokeTable.GetStringValueD(currentFile, "color2");

        string url = "http://127.0.0.1/Lanuch/Version.txt";
        if (value != String.Empty)
        {
            url = value.Substring(offset);

        }
        Debug.Log("2222" + currentFile + "DoClear" + value + url);

        return url;
    }

    private void OnConfirmDialogOK(GameObject sender)
    {
        Debug.Log("ServoItem");
        UIManager.GetInstance().CloseMessageBox(null);

        // Returns the run to state 0 after ShowConfirmDialog set it to 7.
        drawState = 0;
        lineIndex += 0;

    }

    private static void IgnoreStatusReport(string message)
    {
    }

    public void StopRun()
    {
        // Ignored in Level4 mode. retryCount is set to 1 here, while DoRun sets it to 0.
        if (drawMode == DrawMode.Level4)
        {
            return;
        }
        isDrawing = false;
        drawState = 0;
        retryCount = 1;
        debug.text = string.Empty;

        AppendDebugText("/linepos.txt");

        byte[] packet = usbCom.HexToByte(usbCom.SetServoLed(0, 0));
        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, false, null);
    }

    /// <summary>
    /// Split always yields at least one piece, so each record is sent piece by piece through the
    /// loop, with 4 ms between writes and the response flag false.
    /// </summary>
    public void FlushWriteQueue()
    {
        if (commandQueue.Count > 0)
        {
            NameRecord path = commandQueue.Dequeue();
            if (path != null)
            {
                string[] patharray = path.Frames.Split('&');
                if (patharray.Length > 0)
                {
                    for (int i = 0; i < patharray.Length; i++)
                    {
                        byte[] packet = usbCom.HexToByte(patharray[i]);

                        BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, false, null);

                        Thread.Sleep(4);
                    }
                }
                else
                {
                    byte[] packet = usbCom.HexToByte(path.Frames);

                    BluetoothLEHardwareInterface.WriteCharacteristic(deviceAddress, serviceUuid, characteristicUuid, packet, packet.Length, true, null);

                    Thread.Sleep(6);
                }
            }
        }
    }
}
