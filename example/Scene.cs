// The host's part: builds what the Unity scene and prefabs would hold, and points the URL settings at 127.0.0.1.
using System.IO;
using PriveRia;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Walks up from the running binary's folder to the first folder holding
    /// src/Assembly-CSharp.csproj; if no ancestor has it, GetDirectoryName reaches null and
    /// Path.Combine throws.
    /// </summary>
    public static string Root()
    {
        string dir = System.AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    public static void Build(string dataPath, string backendUrl, string aiUrl)
    {
        string src = Path.Combine(Root(), "src");
        // Reset comes before any object is made, and it gets the project's StreamingAssets and
        // Resources folders and the data folder chosen in Program.
        Engine.Reset(Path.Combine(src, "StreamingAssets"), Path.Combine(src, "Resources"), dataPath);
        // The backend URL goes to HostUrl and the AI URL goes to PostBaseUrl, both on the one
        // ApiClient2 instance.
        ApiClient2.GetInstance().HostUrl = backendUrl;
        ApiClient2.GetInstance().PostBaseUrl = aiUrl;

        RegisterPrefabs();

        GameObject uiRoot = new GameObject("UIRoot");
        // UIRoot sits on the UI layer and holds the ResText and UIHome_Debug labels.
        uiRoot.layer = LayerMask.NameToLayer("UI");
        Add<Text>(uiRoot, "ResText");
        Add<Text>(uiRoot, "UIHome_Debug");

        GameObject manager = new GameObject("UIManager");
        // The manager is created inactive so that UIRoot is assigned before activation runs its
        // Awake; on an active object, Awake would run inside AddComponent while UIRoot is still
        // unset.
        manager.SetActive(false);
        manager.AddComponent<UIManager>().UIRoot = uiRoot.transform;
        manager.SetActive(true);

        GameObject game = new GameObject("GameManager");
        // GameManager stays inactive while its components are wired and the arm, voice and helper
        // parts are built, so each Awake at activation finds the other components and their fields
        // already set.
        game.SetActive(false);
        voice speech = game.AddComponent<voice>();
        speech.audioSource = game.AddComponent<AudioSource>();
        speech.chatSource = game.AddComponent<AudioSource>();
        speech.voiceText = Add<Text>(game, "VoiceText");
        speech.chatText = Add<Text>(game, "ChatText");
        game.AddComponent<UsbCom>();
        game.AddComponent<GameManager>();
        BuildArm(game);
        BuildVoice(game);
        BuildParts(game);
        game.SetActive(true);
        BuildNetwork();
        BuildBluetoothDemo();
    }

    // ArmObject, the arms and the paper (SceneArm.cs)
    static partial void BuildArm(GameObject game);
    // HTTPModule and the voice parts (SceneVoice.cs)
    static partial void BuildVoice(GameObject game);
    // settings, records and helpers (SceneParts.cs)
    static partial void BuildParts(GameObject game);
    // the UDP server's network object (SceneNetwork.cs)
    static partial void BuildNetwork();
    // the SensorTag Bluetooth demo panels (SceneBluetooth.cs)
    static partial void BuildBluetoothDemo();

    static void RegisterPrefabs()
    {
        GameObject box = Prefab<UIMessageBox>("UIMessageBox");
        Add<Text>(box, "Message");
        foreach (string btn in new[] { "Btns_CenterBtn", "Btns_LeftBtn", "Btns_RightBtn" })
        {
            // Each of the three buttons gets a Text child named after the button plus "_Label".
            Add<Text>(Add<Button>(box, btn).gameObject, btn + "_Label");
        }
        Add<Button>(box, "Btns_Close");

        GameObject draw = Prefab<UIDraw>("UIDraw");
        foreach (string btn in new[] { "UIHome_Setup", "UIHome_Run", "UIHome_Stop", "UIHome_User", "UIHome_Save", "UIHome_Find", "UIHome_Speech", "UIHome_MsgBtn" })
        {
            Add<Button>(draw, btn);
        }
        ToggleGroup kinds = Add<ToggleGroup>(draw, "Kinds");
        // Nine toggles, Toggle1 to Toggle9, share the Kinds group, and only Toggle1 is on at
        // start.
        for (int i = 1; i <= 9; i++)
        {
            Toggle toggle = Add<Toggle>(kinds.gameObject, "Toggle" + i);
            toggle.group = kinds;
            toggle.isOn = i == 1;
        }
        Add<InputField>(draw, "InputField_Find");
        Child(draw, "MainGird");
        Child(Add<ScrollRect>(draw, "Scroll View").gameObject, "LeftContent");

        GameObject home = Prefab<UIHome>("UIHome");
        // Only UIHome is given BackMode.HideOther; the other windows keep whatever their
        // windowData holds.
        home.GetComponent<UIHome>().windowData.BackMode = BackMode.HideOther;
        foreach (string btn in new[] { "UIHome_MsgBtn", "UIHome_Refresh", "UIHome_Run", "UIHome_Stop" })
        {
            Add<Button>(home, btn);
        }
        Add<Toggle>(home, "Toggle1");
        Add<Toggle>(home, "Toggle2").isOn = false;
        Child(home, "MainGird");

        // UISetup and UIPolicy are bare windows with no children.
        Prefab<UIBaseWindow>("UISetup");
        Prefab<UIBaseWindow>("UIPolicy");
        GameObject buff = Prefab<UIBuff>("UIBuff");
        Add<Text>(buff, "PowerPer");
        Add<Image>(buff, "Frame");

        GameObject servo = Prefab<ServoItem>("ServoItem");
        ServoItem servoItem = servo.GetComponent<ServoItem>();
        servoItem.idText = Add<Text>(servo, "ID");
        servoItem.angleText = Add<InputField>(servo, "Angle");
        servoItem.slider = Add<Slider>(servo, "Slider");
        servoItem.slider.maxValue = 180;
        servoItem.pic = Add<RawImage>(servo, "Pic");
        servoItem.news_Time_Cousrse = Add<Text>(servo, "Time");
        // Added after servoItem.slider is set, because the hook's Awake reads that field to attach
        // its listener.
        servo.AddComponent<ServoSliderHook>();

        GameObject item = Prefab<DrawItem>("DrawItem");
        DrawItem drawItem = item.GetComponent<DrawItem>();
        drawItem.idText = Add<Text>(item, "ID");
        drawItem.ItemNameText = Add<Text>(item, "Name");
        drawItem.pic = Add<RawImage>(item, "Pic");
    }

    /// <summary>
    /// Made detached, outside the scene, with the root component T, and registered under
    /// WindowRegistry.PrefabRootPath plus the name.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject prefab = GameObject.CreateDetached(name);
        prefab.AddComponent<T>();
        Resources.Register(WindowRegistry.PrefabRootPath + name, prefab);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Creates a child named name under parent and returns the new T on it, so callers can keep the
    /// component and still find it by the child's name.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }
}
