/*
 * Shows a grid of servo items built from a recorded action file and plays that file's records back
 * on a timer. A file comes either from a Windows open-file dialog or from the built-in
 * streaming-assets file, and is loaded by a coroutine on recordParser. LoadOK then rebuilds the
 * grid from record 0. RunAction starts a DoAction chain that reschedules itself through Invoke
 * until loadNum passes the last record. Stop cancels that chain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PriveRia;

public class UIHome : UIBaseWindow
{
    /// <summary>
    /// 这是UI首页的显示
    /// </summary>
    public RectTransform mainContent;

    public GameObject scrollView;

    public GameObject scrollView2;

    public GameObject point;

    Text resText;
    Toggle toggleDebug;
    Toggle toggleRun;

    int loadNum = 0;
    /// <summary>
    /// Holds the servo IDs; DoAction uses its length as the servo count.
    /// </summary>
    int[] servoIds;
    public bool onPlayAction;
    string filePath;

    RecordFileParser recordParser = new RecordFileParser();

    public bool Uicontrol = true;

    [Range(0.1f, 1f)]
    float timeScale = 0.1f;

    /// <summary>
    /// Builds one ServoItem per configured servo, with 1-based IDs. Each item shows record 0's time
    /// and status bytes and servo i's clamped angle from record 0. onPlayAction is true only while
    /// the loop runs.
    /// </summary>
    public void CreateItem()
    {
        onPlayAction = true;
        int servoCount = ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum");//舵机个数
        for (int i = 0; i < servoCount; i++)
        {
            string name = WindowRegistry.PrefabRootPath + "ServoItem";
            GameObject ui_prefab = Resources.Load<GameObject>(name);
            var ui_object = Instantiate(ui_prefab, Vector3.zero, Quaternion.identity);
            ServoItem item = ui_object.GetComponent<ServoItem>();
            item.SetID(i + 1);
            item.SetTime(recordParser.GetValueAt28(0), recordParser.GetStatusBytesAt29(0));
            item.SetAngle(recordParser.GetClampedValueAt8(0, i));
            GameObject root = GameObject.Find("MainGird");
            ui_object.transform.SetParent(root.transform);
            // SetParent keeps the world scale, so the local scale is reset to one.
            ui_object.transform.localScale = Vector3.one;
        }
        onPlayAction = false;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays fixed during the loop and
    /// each child index is reached.
    /// </summary>
    public void ClearAllItem(string arg)
    {
        GameObject root = GameObject.Find(arg);

        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject childObject = root.transform.GetChild(i).gameObject;

            if (childObject)
            {
                Destroy(childObject);
            }
        }
    }

    /// <summary>
    /// If a message box clone already exists it is hidden. Otherwise a confirm box is shown whose
    /// OK button closes it and quits the application.
    /// </summary>
    public override void OnUIHide()
    {
        if (GameObject.Find("UIMessageBox(Clone)"))
        {
            UIManager.GetInstance().HideWindow(WindowId.MessageBox, null);
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("点击 确定按钮 继续写下一笔", "确定", go =>
            {
                Debug.Log("Message Box click YES.");
                UIManager.GetInstance().CloseMessageBox(null);
                Application.Quit();
            }, "取消", go =>
            {
                Debug.Log("Message Box click NO.");
            });
        }
    }

    private void SetUiControl(int toggleIndex)
    {
        if (toggleIndex == 1)
        {
            Uicontrol = true;
        }
        else
        {
            Uicontrol = false;
        }
    }

    private void OpenActionFile()
    {
        OpenFileName ofn = new OpenFileName();
        ofn.Size = System.Runtime.InteropServices.Marshal.SizeOf(ofn);
        ofn.Filter = "动作文件(*.hts;*.mp3)\0*.hts;*.mp3";
        ofn.FileName = new string(new char[2048]);
        ofn.MaxFile = ofn.FileName.Length;
        ofn.FileTitle = new string(new char[1024]);
        ofn.MaxFileTitle = ofn.FileTitle.Length;
        string path = Application.streamingAssetsPath;
        // Forward slashes become backslashes for the Windows dialog's starting folder.
        path = path.Replace('/', '\\');
        ofn.InitialDirectory = path;
        ofn.Title = "选择动作";
        ofn.DefaultExtension = "hts";
        ofn.Flags = 530952;
        if (ofn != null && ofn.FileName.Length > 1 && FileDialogs.GetOpenFileName(ofn))
        {
            resText.text = ofn.FileTitle;
            // Takes the three characters after the first dot of the title: "walk.hts" gives "hts".
            // With "a.b.hts" only the first dot counts, so the result is "b.h".
            string extension = ofn.FileTitle.Substring(ofn.FileTitle.IndexOf(".") + 1, 3);
            if (extension == "hts")
            {
                filePath = ofn.FileName;
                StartCoroutine(recordParser.LoadFile("file:///" + filePath, LoadOK));
                Debug.Log("动作文件：" + filePath);
                string musicPath = filePath.Replace("hts", "mp3");
                Debug.Log("音乐文件：" + musicPath);
            }
            else if (extension == "mp3")
            {
                Debug.Log("音乐文件：" + ofn.FileName);
            }
        }
    }

    /// <summary>
    /// Runs as the parser's callback once loading finishes, replacing the grid contents. It
    /// auto-plays only when 初始化 appears past index 0 of filePath.
    /// </summary>
    public void LoadOK(byte[] obj)
    {
        ClearAllItem("MainGird");
        CreateItem();
        if (filePath.IndexOf("初始化") > 0)
        {
            RunAction();
        }
    }

    /// <summary>
    /// Each call sends one record's step, then reschedules itself. When loadNum reaches the record
    /// count, it cancels pending invokes and clears onPlayAction.
    /// </summary>
    private void DoAction()
    {
        if (loadNum >= recordParser.GetRecords().Count)
        {
            base.CancelInvoke();
            onPlayAction = false;
            return;
        }
        UsbCom usbCom = GameObject.Find("GameManager").GetComponent<UsbCom>();
        for (int i = 0; i < servoIds.Length; i++)
        {
            // Blocks the main thread once per servo ID for the configured servodelay milliseconds,
            // so a frame stalls for servo count times servodelay.
            System.Threading.Thread.Sleep(ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servodelay"));
        }
        byte[] buffer = recordParser.GetStatusBytesAt29(loadNum);
        // Reads a big-endian 16-bit delay in 20 ms units: bytes {0x00, 0x32} give 50, so the next
        // call comes after (1000+10)/1000 = 1.01 s.
        int delay = (buffer[1] | buffer[0] << 8);
        print("动作： " + loadNum + "/" + (recordParser.GetRecords().Count - 1) + " ; " + delay * 20);
        loadNum++;
        base.Invoke("DoAction", (delay * 20 + 10) / 1000.0f);
    }

    /// <summary>
    /// Restarts from record 0 on each call; the first step fires after 10 ms.
    /// </summary>
    public void RunAction()
    {
        loadNum = 0;
        onPlayAction = true;
        base.Invoke("DoAction", 0.01f);
    }

    private void CheckSerial()
    {
        UsbCom usbCom = GameObject.Find("GameManager").GetComponent<UsbCom>();
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Looks up the GameManager's UsbCom every frame.
    /// </summary>
    private void Update()
    {
        CheckSerial();
    }

    private void Start()
    {
        BtnOnClick("UIHome_MsgBtn", OnButtonClick);
        BtnOnClick("UIHome_Run", OnButtonClick);
        BtnOnClick("UIHome_Stop", OnButtonClick);
        toggleDebug = ToggleOnClick("Toggle1", OnButtonClick);
        toggleRun = ToggleOnClick("Toggle2", OnButtonClick);
        // Sized to at least 16 so the sixteen assignments below stay in range.
        servoIds = new int[Mathf.Max(16, ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum"))];
        servoIds[0] = 1;
        servoIds[1] = 2;
        servoIds[2] = 3;
        servoIds[3] = 4;
        servoIds[4] = 5;
        servoIds[5] = 6;
        servoIds[6] = 7;
        servoIds[7] = 8;
        servoIds[8] = 9;
        servoIds[9] = 10;
        servoIds[10] = 11;
        servoIds[11] = 12;
        servoIds[12] = 13;
        servoIds[13] = 14;
        servoIds[14] = 15;
        servoIds[15] = 16;
        // Trims or pads to servonum: 10 keeps IDs 1 to 10, 20 adds four zeros, and 0 leaves an
        // empty array.
        System.Array.Resize(ref servoIds, ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum"));
        BtnOnClick("UIHome_Refresh", OnButtonClick); // Set onClick Callback
        resText = GameObject.Find("ResText").GetComponent<Text>();
        scrollView = LayoutHelper.FindComponentByName(gameObject, "MainGird").gameObject;
        // uimode 0 starts in run mode with the run toggle on.
        if (ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "uimode") == 0)
        {
            Uicontrol = false;
            toggleDebug.isOn = false;
            toggleRun.isOn = true;
        }
    }

    private void OnButtonClick(GameObject button)
    {
        switch (button.name)
        {
            case "UIHome_MsgBtn":
                CheckSerial();
                break;
            case "UIHome_Run":
                RunAction();
                break;
            case "UIHome_Stop":
                // Cancels every pending Invoke on this component, which ends the DoAction chain.
                // It leaves loadNum and onPlayAction unchanged.
                base.CancelInvoke();
                break;
            case "UIHome_Refresh":
                // This path contains 初始化, so LoadOK plays it once loaded.
                filePath = "file:///" + Application.streamingAssetsPath + "/action/初始化.hts";
                resText.text = filePath;
                StartCoroutine(recordParser.LoadFile(filePath, LoadOK));
                break;
            case "Toggle1":
                SetUiControl(1);
                break;
            case "Toggle2":
                SetUiControl(2);
                break;
            default:
                break;
        }
    }
}
