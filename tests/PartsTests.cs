/*
 * Tests single parts of the PriveRia app inside the simulated Unity engine. The parts covered are
 * config loading and saving, record and table parsing, scene loading, the FPS label, joint angles,
 * capture folders and offsets, serial frames, voice playback, texture copies, stroke loading and
 * binary value tags. Most tests call Harness.Start first. They then advance simulated time with
 * Engine.Run, so that coroutines started on the GameMonoHelper runner finish before the asserts.
 * BareScene and Serve provide an isolated StreamingAssets folder and a loopback HTTP server with a
 * fixed reply for the tests that need them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using PriveRia;
using UnityEngine;
using Xunit;

// Settings, records and helpers.
public class PartsTests
{
    /// <summary>
    /// Each access calls GetInstance again, so it gives the helper of whichever scene is current.
    /// Coroutines started on it advance only while Engine.Run or Engine.Step ticks.
    /// </summary>
    static GameMonoHelper Runner { get { return GameMonoHelper.GetInstance(); } }

    // An empty scene on a StreamingAssets folder of its own, for the jobs that write there.
    static string BareScene()
    {
        // The new folder becomes StreamingAssets, so config.json and version.txt written by these
        // tests go there and not into the shared data. Resources stays on the repository's
        // src/Resources so that prefabs and clips still load.
        string streaming = Harness.NewData();
        Engine.Reset(streaming, Path.Combine(Scene.Root(), "src", "Resources"), Harness.NewData());
        // BareScene does not go through Harness.Start, so the helper that Runner's coroutines run
        // on is added here by hand.
        new GameObject("GameMonoHelper").AddComponent<GameMonoHelper>();
        return streaming;
    }

    // Answers every request with the same reply, on 127.0.0.1.
    static HttpListener Serve(int port, string reply)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // The thread is a background thread so it cannot keep the test process alive. Once the
        // listener is stopped, GetContext throws; the empty catch swallows that, which ends the
        // loop and the thread.
        new System.Threading.Thread(() =>
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives. The request body is never read,
                    // and no status is set, so every reply goes out as 200 with the same text.
                    // Close sends the reply.
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(reply);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    [Fact]
    public void ConfigRoutineLoadsTheShippedConfigJson()
    {
        Harness.Start();
        ConfigManager config = new ConfigManager();
        bool done = false;
        config.StartConfigRoutine(Runner, () => done = true);
        // Simulated time of 0.1 s is enough for the load coroutine to read the file and call back.
        Engine.Run(0.1f);
        Assert.True(done);
        // Harness.Start's data folder ships a config.json with GameIndex 1 and ShowDebug 0.
        Assert.Equal(1, config.Config.GameIndex);
        Assert.Equal(0, config.Config.ShowDebug);
    }

    [Fact]
    public void MissingConfigJsonIsReportedWithABomItLoadsMissingKeysKeepTheirDefaultsAndSaveWritesIt()
    {
        string streaming = BareScene();
        ConfigManager config = new ConfigManager();
        bool done = false;
        config.StartConfigRoutine(Runner, () => done = true);
        Engine.Run(0.1f);
        // The callback still fires when the file is absent, so startup is not held up by a missing
        // config.
        Assert.True(done && Harness.Logged("config.json 文件不存在！"));

        // The file starts with the UTF-8 byte order mark (EF BB BF) and sets only GameIndex, so
        // the reload must skip the mark before parsing the JSON.
        File.WriteAllBytes(Path.Combine(streaming, "config.json"), Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("{\"GameIndex\":3}")).ToArray());
        config.StartConfigReload(Runner);
        Engine.Run(0.1f);
        Assert.Equal(3, config.Config.GameIndex);
        // ShowDebug is not in the file and comes back as 1, its default. This differs from the
        // shipped file's 0, which shows that keys the file leaves out are not read as zero.
        Assert.Equal(1, config.Config.ShowDebug);

        config.Config.ShopsId = "S9";
        // A fresh ConfigManager reads back both ShopsId "S9" and GameIndex 3 from the reload, so
        // the save writes the whole current config and not just the changed key.
        config.SaveConfigJson();
        ConfigManager again = new ConfigManager();
        // StartConfigRoutine is called without a callback here, so the callback is optional.
        again.StartConfigRoutine(Runner);
        Engine.Run(0.1f);
        Assert.Equal("S9", again.Config.ShopsId);
        Assert.Equal(3, again.Config.GameIndex);
    }

    [Theory]
    [InlineData("D-77", "D-77")]
    [InlineData("Null", "old")]
    public void RegistrationFillsTheDeviceIdTheBackendGrants(string granted, string expected)
    {
        int port = Harness.FreePort();
        // The reply has ReturnCode 1, and its Data carries the deviceid under test and a token.
        HttpListener backend = Serve(port, "{\"ReturnCode\":1,\"Message\":\"ok\",\"Data\":{\"deviceid\":\"" + granted + "\",\"token\":\"T1\"}}");
        try
        {
            // The value is set on the singleton before startup runs registration. For the "Null"
            // case the test expects it to survive, so a granted "Null" string is not stored.
            ConfigManager.GetInstance().Config.DeviceId = "old";
            Harness.Start(backend: "http://127.0.0.1:" + port + "/");
            // With ReturnCode 1 the app keeps running; compare the refusing backend in StartTests,
            // which quits.
            Assert.False(Engine.QuitRequested);
            Assert.Equal(expected, ConfigManager.GetInstance().Config.DeviceId);
        }
        finally
        {
            // The listener is stopped in finally, so the port is freed and the serving thread ends
            // even when an assert fails.
            backend.Stop();
        }
    }

    [Fact]
    public void ConfigTableAnswersTheCsvCellsAndAMissingRowOrColumnThrows()
    {
        Harness.Start();
        ConfigTable table = ConfigTable.GetInstance01();
        // The cells come from the CSV that Harness.Start provides. An index of 3 is out of range
        // in both places, but the two positions raise different exception types:
        // ArgumentOutOfRangeException for the first index and IndexOutOfRangeException for the
        // second.
        Assert.Equal("shoulder", table.ReadCell01(2, 1));
        Assert.Equal(90, table.ReadIntCell01(1, 2));
        Assert.Throws<ArgumentOutOfRangeException>(() => table.ReadCell01(3, 0));
        Assert.Throws<IndexOutOfRangeException>(() => table.ReadIntCell01(1, 3));
    }

    [Fact]
    public void VersionCheckLoadsVersionTxtIntoRecordsById()
    {
        Harness.Start();
        RecordStore store = new RecordStore();
        store.StartVersionCheck(Runner);
        Engine.Run(0.1f);
        // Record 1 from version.txt has the label "app" and the code "20210315"; StartTests uses
        // that same code as a PlayerPrefs key.
        Assert.Equal("app", store.GetPrimaryRecord(1).Label);
        Assert.Equal("20210315", store.GetPrimaryRecord(1).Code);
        // An id that is not in the file gives null rather than an exception.
        Assert.Null(store.GetPrimaryRecord(2));
    }

    [Fact]
    public void EveryLoadFileMapsTheColumnsOntoTextRecordPropertiesInTheSecondStoreById()
    {
        RecordStore store = new RecordStore();
        foreach (Action<string> load in new Action<string>[] { store.LoadDataFile, store.LoadIndexFile, store.LoadGcodeIndex, store.LoadPostFile, store.LoadProfileFile, store.LoadStatusFile, store.LoadSpeedFile, store.LoadBatchFile })
        {
            // The stores are cleared before each loader, so each loader's records are checked on
            // their own.
            store.ClearStores();
            // Each loader gets the same tab-separated text, with a header row of property names.
            // The unmatched "colour" column must not break loading, and a trailing empty field
            // must become string.Empty, not null.
            load("id\tTitle\tAuthor\tcolour\n7\t永\t王羲之\tred\n8\t云\t\t\n");
            Assert.Equal("王羲之", store.FindSecondaryRecord(7).Author);
            Assert.Equal("云", store.FindSecondaryRecord(8).Title);
            Assert.Equal(string.Empty, store.FindSecondaryRecord(8).Author);
            Assert.Null(store.FindSecondaryRecord(0));
            // Records go into the second store only; the same id is not found through
            // GetPrimaryRecord, and id 0 gives null.
            Assert.Null(store.GetPrimaryRecord(7));
        }
    }

    [Fact]
    public void SaveAllRecordsWritesVersionTxtThatLoadsBack()
    {
        // Gives the test a fresh folder, so the version.txt written by SaveAllRecords does not
        // touch the shared data.
        BareScene();
        RecordStore store = new RecordStore();
        store.AddPrimaryRecord(5, new TextRecord { Title = "5", Author = "a b", Code = "c\r\n1" });
        store.SaveAllRecords();
        RecordStore again = new RecordStore();
        again.StartVersionCheck(Runner);
        Engine.Run(0.1f);
        Assert.Equal("a b", again.GetPrimaryRecord(5).Author);
        // "c\r\n1" comes back as "c1" after the save and reload, so line breaks inside a field do
        // not survive. The space in "a b" does survive.
        Assert.Equal("c1", again.GetPrimaryRecord(5).Code);
    }

    [Fact]
    public void LoadGameSceneRunsTheActionOnceLoadedAndHidesTheUiLayer()
    {
        Harness.Start();
        bool ran = false;
        Runner.LoadGameScene("Main", () => ran = true);
        // The action is not run at once; it waits for the scene load to finish.
        Assert.False(ran);
        Engine.Run(0.1f);
        Assert.True(ran);
        // The camera's culling mask is every layer except UI. For example, with UI on Unity's
        // usual layer 5, the mask is ~32.
        Assert.Equal(~(1 << LayerMask.NameToLayer("UI")), Camera.main.cullingMask);
    }

    [Fact]
    public void ShowFpsLabelsTheFrameRateCountedOverItsInterval()
    {
        // After 0.2 s of startup the first counting interval has not closed yet, so the label
        // still shows the initial 0.00.
        Harness.Start(seconds: 0.2f);
        Assert.Contains("FPS:0.00", GUI.Labels);
        Engine.Run(0.8f);
        string label = Assert.Single(GUI.Labels, l => l.StartsWith("FPS:"));
        // Substring(4) skips "FPS:". The 48 to 52 range expects the simulated engine to run about
        // 50 frames per simulated second. Exactly one FPS label must be drawn.
        Assert.InRange(float.Parse(label.Substring(4)), 48f, 52f);
    }

    [Fact]
    public void RotationPrintsTheJointAngleOfItsThreePointsEachFrame()
    {
        Harness.Start();
        // The rotation component logs its angle every frame, and for the scene's three points that
        // value is 135.
        Assert.Contains("135", Engine.Logs);
        rotation joint = GameObject.Find("Rotation").GetComponent<rotation>();
        Vector3 first = joint.FirstEnd.position, at = joint.JointPoint.position, second = joint.SecondEnd.position;
        Assert.Equal(45f, joint.Angle(at, first, second), 3);
        // Both methods take the joint point first. Angle with (joint, first, second) gives 45.
        // GetJointAngle with the ends swapped gives a signed -135. The precision is 3 decimal
        // places.
        Assert.Equal(-135f, joint.GetJointAngle(at, second, first), 3);
    }

    [Fact]
    public void LayoutHelperClearsTheCaptureFoldersAndComputesTheOffsets()
    {
        string data = Harness.Start();
        // Each folder gets one file, so only a recursive delete can remove it; "ScreenShot/a" also
        // tests that nested folders go.
        foreach (string dir in new[] { "ScreenShot/a", "course", "AR", "keep" })
        {
            Directory.CreateDirectory(Path.Combine(data, dir));
            File.WriteAllText(Path.Combine(data, dir, "f.jpg"), "x");
        }
        LayoutHelper.ClearArFolder();
        // ClearArFolder removes only AR and leaves course in place.
        Assert.False(Directory.Exists(Path.Combine(data, "AR")));
        Assert.True(Directory.Exists(Path.Combine(data, "course")));
        LayoutHelper.ClearCaptureFolders();
        Assert.False(Directory.Exists(Path.Combine(data, "ScreenShot")) || Directory.Exists(Path.Combine(data, "course")));
        // ClearCaptureFolders removes ScreenShot and course but leaves unrelated folders such as
        // keep.
        Assert.True(File.Exists(Path.Combine(data, "keep", "f.jpg")));

        // These are static, so the values stay set for any later test in the same process.
        LayoutHelper.ReferenceWidth = 1280;
        LayoutHelper.ReferenceHeight = 720;
        Assert.Equal(1595f, LayoutHelper.ComputeOffsetWithDisplayHeight(), 2);
        Assert.Equal(-515f, LayoutHelper.ComputeScaledOffsetMinus200(), 2);
    }

    [Fact]
    public void DrawItemShowsItsIdNameAndPictureAndSavesItAsCourseWork()
    {
        string data = Harness.Start();
        // The prefab path is WindowRegistry.PrefabRootPath followed by the prefab name.
        DrawItem item = GameObject.Instantiate(Resources.Load<GameObject>(WindowRegistry.PrefabRootPath + "DrawItem")).GetComponent<DrawItem>();
        Texture2D tex = new Texture2D(4, 4);
        item.SetID(42);
        item.SetName("永");
        item.SetTexture(tex);
        item.SaveFile(tex);
        Assert.Equal(42, item.GetID());
        Assert.Equal("42", item.idText.text);
        Assert.Equal("永", item.ItemNameText.text);
        Assert.Same(tex, item.pic.texture);
        // The file name comes from the id set earlier (42 gives course42.jpg) under courseWork in
        // the data folder, so SetID must come before SaveFile.
        Assert.True(File.Exists(Path.Combine(data, "courseWork", "course42.jpg")));
    }

    [Fact]
    public void Send360FramesTheTurnDirectionAndTheTimeHighByteFirst()
    {
        // No scene is needed: Send360 builds the frame and returns it as a spaced hex string.
        UsbCom usb = new GameObject("GameManager").AddComponent<UsbCom>();
        // The frame is: FA AF, the id, 01, then 0xFF minus the id (FE for 1), then 00. Next comes
        // the time, high byte first (500 = 01 F4). Then a byte equal to the low byte of the sum of
        // the time bytes (01+F4=F5, 00+0A=0A), and finally the end byte ED.
        Assert.Equal("FA AF 01 01 FE 00 01 F4 F5 ED", usb.Send360(1, true, 500));
        Assert.Equal("FA AF 02 01 FD 00 00 0A 0A ED", usb.Send360(2, false, 10));
    }

    [Fact]
    public void VoiceManagerPlaysResourcesOnItsSourcesByIndexAndStops()
    {
        Harness.Start();
        VoiceManager voices = GameObject.Find("GameManager").GetComponent<VoiceManager>();
        AudioSource[] sources = GameObject.Find("GameManager").GetComponents<AudioSource>();
        voices.Play("pinyin/bai2", 0);
        voices.Play("pinyin/da4", 1, true);
        // Each call picks a source by its index and sets that source's loop flag from the optional
        // third argument.
        Assert.True(voices.IsPlaying(0) && voices.IsPlaying(1) && !sources[0].loop && sources[1].loop);
        Assert.Equal("da4", sources[1].clip.name);
        voices.Stop(0);
        Assert.False(voices.IsPlaying(0));
        // Without an index, IsPlaying is true while any source plays, so source 1 still counts
        // after source 0 stops.
        Assert.True(voices.IsPlaying());
        voices.StopAll();
        voices.Play("pinyin/none", 0);
        // Playing a resource that does not exist neither throws nor starts a source.
        Assert.False(voices.IsPlaying());

        voices.testFile("pinyin", "pinyin/none.wav");
        voices.testFile("pinyin", "pinyin/bai2.wav");
        // testFile logs the folder, the path and "is null" only when the resource cannot be
        // loaded, and logs nothing for an existing clip.
        Assert.True(Harness.Logged("pinyin ： pinyin/none.wav is null"));
        Assert.False(Harness.Logged("pinyin/bai2.wav is null"));
    }

    [Fact]
    public void DoApiCopiesTheCameraTextureIntoATexture2D()
    {
        Harness.Start();
        HTTPModule module = new GameObject("CameraCopy").AddComponent<HTTPModule>();
        module.cameraTexture1 = module.gameObject.AddComponent<UnityEngine.UI.RawImage>();
        // The source is a 640×480 RenderTexture shown in the RawImage.
        module.cameraTexture1.texture = new RenderTexture(640, 480, 0);
        module.DoApi();
        // The copy is kept in the private _playerSig field, so reflection reads it. It must have
        // the same size as the camera texture.
        Texture2D copy = (Texture2D)typeof(HTTPModule).GetField("_playerSig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(module);
        Assert.Equal(640, copy.width);
        Assert.Equal(480, copy.height);
    }

    [Fact]
    public void LoadFromUrlLoadsTheMediansFromAUrlAndNoneOnAnError()
    {
        int port = Harness.FreePort();
        // The server that StandInServers starts under "backend" serves stroke data files, here
        // data/云.json.
        HttpListener server = StandInServers.Start("backend", port);
        try
        {
            Harness.Start();
            PathLoader loader = new PathLoader();
            PathLoader failing = new PathLoader();
            int calls = 0;
            Runner.StartCoroutine(loader.LoadFromUrl("http://127.0.0.1:" + port + "/data/云.json", () => calls++));
            // Both coroutines run side by side. The failing one points at an address no server
            // answers.
            Runner.StartCoroutine(failing.LoadFromUrl(Harness.Nowhere, () => calls++));
            Engine.Run(0.1f);
            // The callback runs on success and on error alike. The good load gives the four stroke
            // paths of 云, while the failed one leaves the list empty and logs "Hanzi error:".
            Assert.Equal(2, calls);
            Assert.Equal(4, loader.GetPaths().Count);
            Assert.Empty(failing.GetPaths());
            Assert.True(Harness.Logged("Hanzi error:"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void EveryImportKeysEachRecordByItsFirstColumnAndKeepsItsTextFields()
    {
        RecordStore store = new RecordStore();
        // The loader's private table is reached through reflection, so table B can be filled
        // directly. Every import then reads from that table rather than from its string argument.
        TextSectionLoader tables = (TextSectionLoader)typeof(RecordStore).GetField("table", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(store);
        tables.ApplyNewlineTableB("id\tTitle\tAuthor\n7\t永\t王羲之\n8\t云\t\n");
        foreach (Action<string> import in new Action<string>[] { store.ImportSecondaryRecords, store.ImportTertiaryRecords, store.ImportIndexedRecords, store.ImportPrimaryBatch, store.ImportIndexBatch, store.ImportSecondaryKeyed, store.ImportTimedRecords })
        {
            // The stores are cleared each round, yet every import still finds ids 7 and 8, so
            // ClearStores leaves the table itself alone.
            store.ClearStores();
            import(string.Empty);
            // The null-conditional makes a missing record fail the comparison instead of throwing.
            Assert.Equal("王羲之", store.FindSecondaryRecord(7)?.Author);
            Assert.Equal("云", store.FindSecondaryRecord(8)?.Title);
        }
    }

    [Fact]
    public void ActionRecordGivesAllThreeStatusBytes()
    {
        string data = BareScene();
        byte[] bytes = new byte[33];
        // A single 33-byte record starts with 0xFB and holds its three status bytes at offsets 29,
        // 30 and 31.
        bytes[0] = 0xFB; bytes[29] = 0x01; bytes[30] = 0x2C; bytes[31] = 0x09;
        File.WriteAllBytes(Path.Combine(data, "s.hts"), bytes);
        RecordFileParser parser = new RecordFileParser();
        Runner.StartCoroutine(parser.LoadFile("file:///" + Path.Combine(data, "s.hts")));
        Engine.Run(0.1f);
        Assert.Equal(new byte[] { 0x01, 0x2C, 0x09 }, parser.GetStatusBytesAt29(0));
    }

    [Theory]
    [InlineData("WriteTaggedValue")]
    [InlineData("WriteTaggedText")]
    [InlineData("WriteTaggedFlag")]
    [InlineData("WriteTaggedStatus")]
    [InlineData("WriteTaggedNote")]
    [InlineData("WriteTaggedMessage")]
    [InlineData("WriteTaggedPayload")]
    [InlineData("WriteTaggedAnswer")]
    [InlineData("WriteTaggedChoice")]
    [InlineData("WriteTaggedOption")]
    [InlineData("WriteTaggedNews")]
    [InlineData("WriteTaggedDetail")]
    public void TaggedWriterGivesIntFloatDoubleBoolAndTextTagsOfTheirOwn(string writer)
    {
        // The same five texts pass through each named writer, chosen by reflection. They should
        // read as int, float, double (too many digits for a float), bool and text, and the first
        // byte each writes is taken as its tag.
        byte[] tags = new[] { "7", "1.5", "0.123456789", "true", "abc" }.Select(text =>
        {
            MemoryStream stream = new MemoryStream();
            typeof(ValueNode).GetMethod(writer).Invoke(new ValueNode(text), new object[] { new BinaryWriter(stream) });
            return stream.ToArray()[0];
        }).ToArray();
        // Five distinct tags are required; any two types sharing a tag fails.
        Assert.Equal(5, tags.Distinct().Count());
    }

    [Fact]
    public void TableFloatsAreReadAndWrittenWithADotOnACommaLocale()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal separator, so culture-bound parsing would misread
        // "1.5" and culture-bound formatting would write "2,5".
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            TextSectionLoader table = new TextSectionLoader();
            table.ApplyNewlineTableA("id\tspeed\n1\t1.5\n");
            Assert.Equal(1.5f, table.GetFloatValueG("1", "speed"));
            table.SetFloatSectionA("2", "speed", 2.5f);
            Assert.Equal("2.5", table.GetStringValueG("2", "speed"));
        }
        finally
        {
            // CurrentCulture belongs to the thread, so it is restored here or it would carry into
            // later tests on the same thread.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }
}
