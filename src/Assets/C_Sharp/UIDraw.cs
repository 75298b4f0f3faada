/*
 * Runs a window that lists drawing entries from the "gcodelist" text table, filtered by the kind
 * picked with the toggles, and forwards button, toggle and list clicks to the "ArmObject" scene
 * object with SendMessage. The list fills gradually: the table loads in a coroutine, then
 * LoadTabOK picks kind 1, and Update calls CreateGcodeList, which appends batches while the list
 * is empty or scrolled to the bottom. The CurGcode cursor is shared by the list code and is reset
 * by ClearAllItem. The window can also load a .hts record file through RecordFileParser, show one
 * row per servo, and step through the records on a timer with DoAction rescheduling itself.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PriveRia;

public class UIDraw : UIBaseWindow
{
    public RectTransform mainContent;

    public GameObject scrollView;
    public GameObject scrollView2;
    public GameObject point;
    Text message;
    Toggle Kind1Toggle;
    Toggle HandDrawToggle;
    public InputField findHanzi;
    List<string> GcodeIds;

    /// <summary>
    /// Index in GcodeIds of the next id CreateGcodeList will examine; it advances past non-matching
    /// ids too, so batches resume where the last one stopped.
    /// </summary>
    int CurGcode;
    /// <summary>
    /// Index of the next record DoAction handles during playback.
    /// </summary>
    int CurStep;
    /// <summary>
    /// Kind that table rows must have to be listed; set by CreateGcodeItem.
    /// </summary>
    int CurKind;

    int[] ServoIdx;

    RecordFileParser recordParser = new RecordFileParser();
    TextSectionLoader gcodeList = new TextSectionLoader();

    public bool onPlayAction;
    bool onRecever = true;
    /// <summary>
    /// Starts at 0.1 so the first Update already passes the 0.01 threshold and fills the list.
    /// </summary>
    float Delay = 0.1f;


    string FileName;
    
    int KeyTag;  //模拟USB操作
    void Start()
    {
        BtnOnClick("UIHome_Setup", OnButtonClick);
        BtnOnClick("UIHome_Run", OnButtonClick);
        BtnOnClick("UIHome_Stop", OnButtonClick);

        BtnOnClick("UIHome_User", OnButtonClick);
        BtnOnClick("UIHome_Save", OnButtonClick);

        BtnOnClick("UIHome_Find", OnButtonClick);
        BtnOnClick("UIHome_MsgBtn", OnButtonClick);


        // Pressing this button starts recording on the voice component and releasing it stops
        // recording.
        GameObject speechButton = LayoutHelper.FindComponentByName(this.gameObject, "UIHome_Speech").gameObject;
        if (speechButton)
        {
            Button button = speechButton.GetComponent<Button>();
            UIEventListener listener = button.gameObject.AddComponent<UIEventListener>();
            listener.onDown += (go) =>
            {
                GameObject.Find("GameManager").GetComponent<voice>().StartRecord();
            };
            listener.onUp += (go) =>
            {
                GameObject.Find("GameManager").GetComponent<voice>().StopRecord();
            };

        }


        Kind1Toggle = ToggleOnClick("Toggle1", OnButtonClick);
        HandDrawToggle = ToggleOnClick("Toggle2", OnButtonClick);
        ToggleOnClick("Toggle3", OnButtonClick);
        ToggleOnClick("Toggle4", OnButtonClick);
        ToggleOnClick("Toggle5", OnButtonClick);
        ToggleOnClick("Toggle6", OnButtonClick);
        ToggleOnClick("Toggle7", OnButtonClick);
        ToggleOnClick("Toggle8", OnButtonClick);
        ToggleOnClick("Toggle9", OnButtonClick);
        findHanzi = InputOnChanged("InputField_Find", OnButtonClick);

        // The array gets at least 16 slots so the 16 fixed assignments fit, then is resized to the
        // configured servo count: with servonum 6 it keeps 1..6; with 20 it holds 1..16 and four
        // zeros; with 0 it becomes empty.
        ServoIdx = new int[Mathf.Max(16, ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum"))];
        ServoIdx[0] = 1;
        ServoIdx[1] = 2;
        ServoIdx[2] = 3;
        ServoIdx[3] = 4;
        ServoIdx[4] = 5;
        ServoIdx[5] = 6;
        ServoIdx[6] = 7;
        ServoIdx[7] = 8;
        ServoIdx[8] = 9;
        ServoIdx[9] = 10;
        ServoIdx[10] = 11;
        ServoIdx[11] = 12;
        ServoIdx[12] = 13;
        ServoIdx[13] = 14;
        ServoIdx[14] = 15;
        ServoIdx[15] = 16;
        System.Array.Resize(ref ServoIdx, ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum"));

        message = GameObject.Find("ResText").GetComponent<Text>();
        scrollView = LayoutHelper.FindComponentByName(this.gameObject, "MainGird").gameObject;
        // LoadTabOK runs once the table has been streamed, and it builds the first list.
        StartCoroutine(gcodeList.StreamResourceTextG("gcodelist", LoadTabOK));       //初始化
     
        
        

        // With uimode 0 the hand-draw toggle starts selected instead of the first kind.
        if (ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "uimode") == 0)
        {
            Kind1Toggle.isOn = false;
            HandDrawToggle.isOn = true;
        }
    }

    //Get line data and  draw 。。。 
    public void LoadOK(byte[] res_data) 
    {
        // Rebuilds the servo rows from the freshly parsed record file, then plays it straight away
        // only if the file path contains the initialisation name after its first character, as the
        // refresh path does.
        ClearAllItem("LeftContent");
        CreateItem();
        if (FileName.IndexOf("初始化") > 0)
        {
            RunAction();
        }
    }

    void CreateGcodeList()
    {
        if (GcodeIds != null)
        {
            int index = 0;
            string prefabPath = WindowRegistry.PrefabRootPath + "DrawItem" ;
            ScrollRect scrollRect = GameObject.Find("Scroll View").GetComponent<ScrollRect>();
            GameObject content = GameObject.Find("LeftContent");
            GameObject prefab = Resources.Load<GameObject>(prefabPath);
            // Appends only when the user has scrolled to the bottom or the list is empty, so items
            // are added on demand rather than all at once.
            if ((scrollRect.verticalNormalizedPosition <= 0) || (content.transform.childCount < 1) )
            {
                for (int i = CurGcode; i < GcodeIds.Count; i++)
                {
                    // CurGcode moves forward before the kind test, so ids of other kinds are
                    // skipped for good until ClearAllItem resets the cursor.
                    CurGcode++;
                    if (gcodeList.GetIntValueG(GcodeIds[i], "Kind") == CurKind)
                    {
                        GameObject ChildObj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
                        DrawItem item = ChildObj.GetComponent<DrawItem>();
                        item.SetID(int.Parse(GcodeIds[i]));
                        item.SetName(gcodeList.GetStringValueD(GcodeIds[i], "GameName"));
                        ChildObj.transform.SetParent(content.transform);
                        ChildObj.transform.localScale = Vector3.one;

                        UIEventListener.Get(ChildObj.gameObject).onClick = OnItemClick;

                        // Because index is compared before it is incremented, the loop breaks on
                        // the 22nd matching item, so each call adds at most 22 rows.
                        if (index++ > 20)
                             break;
                    }
                }
            }
        }
    }

    public void RunAction()
    {
        CurStep = 0;
        onPlayAction = true;

        // DoAction then reschedules itself once per record until the records run out.
        Invoke("DoAction", 0.01f);
    }

    public void CreateItem()
    {
        onPlayAction = true;
        // Builds one row per configured servo with 1-based ids, each showing the time and the
        // clamped angle for that servo from the first record only.
        for (int i = 0; i < ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servonum"); i++)
        {
            string prefabPath = WindowRegistry.PrefabRootPath + "ServoItem";
            GameObject prefab = Resources.Load<GameObject>(prefabPath);

            GameObject ChildObj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            ServoItem servoIt = ChildObj.GetComponent<ServoItem>();
            servoIt.SetID(i+1);
            servoIt.SetTime(recordParser.GetValueAt28(0), recordParser.GetStatusBytesAt29(0));
            servoIt.SetAngle(recordParser.GetClampedValueAt8(0,i));

            GameObject content = GameObject.Find("LeftContent");
            ChildObj.transform.SetParent(content.transform);
            ChildObj.transform.localScale = Vector3.one;
        }
        onPlayAction = false;
    }


    private void DoAction()
    {
        // Once every record has been handled, CancelInvoke drops any pending DoAction calls on
        // this behaviour, which ends playback.
        if (CurStep >= recordParser.GetRecords().Count) //播放完了
        {
            CancelInvoke();
            onPlayAction = false;
            return;
        }

        UsbCom usb = GameObject.Find("GameManager").GetComponent<UsbCom>();

        // Blocks the main thread for servodelay milliseconds once per servo slot; with 6 servos
        // and servodelay 5 that is 30 ms each step.
        for (int i = 0; i < ServoIdx.Length; i++)
        {
            System.Threading.Thread.Sleep(ConfigLoader.Instance.GetIntFromConfigOrZero("sys", "servodelay"));
        }

       
           byte[] time = recordParser.GetStatusBytesAt29(CurStep);
         // The two status bytes form a big-endian count of 20 ms units: bytes 0x01 and 0x2C give
         // 300, which is logged as 6000 and delays the next step by (300*20+10)/1000 = 6.01 s.
         int speedtime = time[1] | (time[0] << 8);



        

        print("动作： " + CurStep + "/" + (recordParser.GetRecords().Count - 1) + " ; " + speedtime * 20);

        CurStep++;


        Invoke("DoAction", (speedtime * 20 + 10) / 1000.0f);
    }

    private void ReciveTest()
    {
        UsbCom usb = GameObject.Find("GameManager").GetComponent<UsbCom>();

        bool isOk = false;

        if (isOk)
        {
            if ((KeyTag += 1) >= 3)
            {
                KeyTag = 0;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
      //  开始实时读取文本文件
        Delay += Time.deltaTime;
        // 0.01 s is shorter than a typical frame, so in practice CreateGcodeList runs almost every
        // frame.
        if (Delay >= 0.01)
        {
            Delay = 0;
            CreateGcodeList();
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
        path = path.Replace('/', '\\');
        ofn.InitialDirectory = path;
        ofn.Title = "选择动作";
        ofn.DefaultExtension = "hts";
        ofn.Flags = 530952;
        if (ofn != null && ofn.FileName.Length > 1 && FileDialogs.GetOpenFileName(ofn))
        {
            message.text = ofn.FileTitle;
            // Takes the three characters after the first dot of the chosen file title, so
            // "song.hts" gives "hts".
            string ext = ofn.FileTitle.Substring(ofn.FileTitle.IndexOf(".") + 1, 3);
            if (ext == "hts")
            {
                FileName = ofn.FileName;
                StartCoroutine(recordParser.LoadFile("file:///" + FileName, LoadOK));
                Debug.Log("动作文件：" + FileName);
                // The matching audio path replaces every "hts" in the path, but it is only logged.
                string mp3File = FileName.Replace("hts", "mp3");
                Debug.Log("音乐文件：" + mp3File);
            }
            else if (ext == "mp3")
            {
                Debug.Log("音乐文件：" + ofn.FileName);
            }
        }
    }

    public void ClearAllItem(string strPath)
    {
        GameObject content = GameObject.Find(strPath);
        // Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
        // and indexing by i reaches every child.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            GameObject child = content.transform.GetChild(i).gameObject;
            if (child)
            {
                Destroy(child);
            }
        }

        // Resetting the cursor and scrolling back to the top lets CreateGcodeList refill from the
        // first id once the children are gone.
        CurGcode = 0;
        ScrollRect scrollRect = GameObject.Find("Scroll View").GetComponent<ScrollRect>();
        scrollRect.verticalNormalizedPosition = 1.0f;
    }

    void OnButtonClick(GameObject go)
    {
        switch (go.name)
        {
            case "UIHome_MsgBtn":
                GameObject.Find("ArmObject").SendMessage("InitBluetooth");
                break;
            case "UIHome_User":
                UIManager.GetInstance().ShowMessageBox("示例工作室出品\n\n联系方式：contact@studio.example");
                break;
            case "UIHome_Setup":
                UIManager.GetInstance().ShowWindow(WindowId.Setup);
                break;
            case "UIHome_Run":
                GameObject.Find("ArmObject").SendMessage("DoRun");
                break;
            case "UIHome_Stop":
                GameObject.Find("ArmObject").SendMessage("DoClear");
                break;
            case "UIHome_Save":
                GameObject.Find("ArmObject").SendMessage("SaveLinePos");
                UIManager.GetInstance().ShowMessageBox("保存成功！请在自定义库中查看。");
                break;
            case "UIHome_Find":
                // The search button and the search field both ask the arm to load the typed text
                // with ".json" appended.
                GameObject.Find("ArmObject").SendMessage("LoadGcodeFile", findHanzi.text + ".json");
                break;
            case "InputField_Find":
                GameObject.Find("ArmObject").SendMessage("LoadGcodeFile", findHanzi.text + ".json");
                break;
            case "UIHome_Refresh":
                FileName = "file:///" + Application.streamingAssetsPath + "/action/初始化.hts";
                message.text = FileName;
                StartCoroutine(recordParser.LoadFile(FileName, LoadOK));
                break;
            case "Toggle1":
                SelectKind(1);
                break;
            case "Toggle2":
                // The hand-draw kind also clears the arm's current drawing before switching.
                GameObject.Find("ArmObject").SendMessage("DoClear");
                SelectKind(2);
                break;
            case "Toggle3":
                SelectKind(3);
                break;
            case "Toggle4":
                SelectKind(4);
                break;
            case "Toggle5":
                SelectKind(5);
                break;
            case "Toggle6":
                SelectKind(6);
                break;
            case "Toggle7":
                SelectKind(7);
                break;
            case "Toggle8":
                SelectKind(8);
                break;
            case "Toggle9":
                SelectKind(9);
                break;
        }

    }

    public void LoadTabOK(string text)
    {
        // The list order follows the key order of the loaded section table.
        GcodeIds = new List<string>(gcodeList.GetSectionTableA().Keys);
        ClearAllItem("LeftContent");
        CreateGcodeItem(1);

        // On first run the policy window is shown, and the flag and a default speed of 1.0 are
        // stored so it is not shown again.
        if (PlayerPrefs.GetInt("firstrun") == 0)
        {
            UIManager.GetInstance().ShowWindow(WindowId.Policy);
            PlayerPrefs.SetInt("firstrun", 1);
            PlayerPrefs.SetFloat("speed", 1.0f);
        }
    }

    void SelectKind(int kind)
    {
        // Only the cleared list and the new kind are set here; Update repopulates the rows over
        // the following frames, and the arm is told the kind as well.
        ClearAllItem("LeftContent");
        CreateGcodeItem(kind);

        GameObject.Find("ArmObject").SendMessage("SetDrawKind", kind);
    }

    public void OnItemClick(GameObject go)
    {
        DrawItem item = go.GetComponent<DrawItem>();
        if (item != null)
        {
            // The file to load is built from the entry's FileName and Ext fields: FileName "a1"
            // with Ext "json" gives "a1.json".
            string strFile = gcodeList.GetStringValueD(item.GetID().ToString(), "FileName") + "." + gcodeList.GetStringValueD(item.GetID().ToString(), "Ext");
            GameObject.Find("ArmObject").SendMessage("LoadGcodeFile", strFile);
        }

    }
    public void CreateGcodeItem(int kind)
    {
        // Only the filter state is set here; CreateGcodeList creates the actual rows.
        onPlayAction = true;
        CurKind = kind;
    }

    /// <summary>
    /// 界面准备关闭，可以在这里处理界面关闭的遗留逻辑
    /// </summary>
    public override void OnUIHide()
    {
        // If a message box is already open, it is closed instead of asking whether to quit, so
        // this call first dismisses an open dialog.
        var msg = GameObject.Find("UIMessageBox(Clone)");
        if (msg)
        {
            //跳转窗口，被跳转的是根窗口
            UIManager.GetInstance().HideWindow(WindowId.MessageBox);
        }
        else
        {
            //打开窗口
            UIManager.GetInstance().ShowMessageBox("您确定退出程序么?", "确定", (go) =>
            {
                UnityEngine.Debug.Log("Message Box click YES.");
                UIManager.GetInstance().CloseMessageBox();

                Application.Quit();
            }, "取消", (go) =>
            {
                UnityEngine.Debug.Log("Message Box click NO.");
                UIManager.GetInstance().CloseMessageBox();
            });
        }
    }
}
