/*
 * Exercises the drawing library and G-code side of the example scene: which items each kind toggle
 * lists, drawing an item's G-code as lines, loading more items on scroll, how GcodePathLoader
 * splits a file into strokes, drawing by mouse, live drawing, and saving lines and loading them
 * back. Later tests call the remaining DrawLine helpers by reflection and compare line counts and
 * points, so they depend on private member names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The drawings library, G-code files, hand drawing and saved lines, through the example's scene.
public class LibraryTests
{
    static DrawLine Arm { get { return GameObject.Find("Arm1").GetComponent<DrawLine>(); } }
    static object Field(string name) { return typeof(DrawLine).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Arm); }
    static List<LineRenderer> Lines { get { return (List<LineRenderer>)Field("lineRenderers"); } }
    static Transform Content { get { return GameObject.Find("LeftContent").transform; } }
    static List<string> Items { get { return Enumerable.Range(0, Content.childCount).Select(i => Content.GetChild(i).GetComponent<DrawItem>().ItemNameText.text).ToList(); } }
    static List<Vector3> Points(LineRenderer l) { return Enumerable.Range(0, l.positionCount).Select(l.GetPosition).ToList(); }
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual); }
    static void Mouse(params string[] events) { foreach (string e in events) { Program.Command("mouse " + e); Engine.Step(); } }
    static object Call(string name, params object[] args) { return typeof(DrawLine).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Arm, args); }
    static void Set(object o, string name, object value) { o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value); }
    /// <summary>
    /// Formats with the invariant culture so the expected "1.5,2" holds whatever culture a test
    /// sets.
    /// </summary>
    static string Xy(float v) { return v.ToString(CultureInfo.InvariantCulture); }

    [Fact]
    public void TheKindsItemsAreListedAndAClickDrawsItsGcode()
    {
        Harness.Start();
        Assert.Equal(new[] { "星星", "方块" }, Items);
        // Toggle4 switches the list to another kind, leaving only 小花, and sets the draw mode to
        // Level4.
        Program.Command("toggle Toggle4");
        Engine.Run(0.1f);
        Assert.Equal(new[] { "小花" }, Items);
        Assert.Equal(DrawMode.Level4, Field("drawMode"));
        EventSystem.Click(Content.GetChild(0).gameObject);
        Engine.Run(0.2f);
        Assert.Equal(new[] { 5, 2, 4 }, Lines.Select(l => l.positionCount));
        Assert.All(Lines, l => Assert.Equal("Line(Clone)", l.gameObject.name));
        Near(new Vector3(0f, 0f, 2.4f), Lines[0].GetPosition(0));
        Near(new Vector3(0.2f, 0f, 2.3f), Lines[2].GetPosition(1));
    }

    [Fact]
    public void AnItemWhoseFileIsMissingLogsTheErrorAndDrawsNothing()
    {
        Harness.Start();
        Program.Command("toggle Toggle5");
        Engine.Run(0.1f);
        EventSystem.Click(Content.GetChild(0).gameObject);
        Engine.Run(0.2f);
        // A missing file is logged with the streaming assets path and leaves no lines.
        Assert.True(Harness.Logged("GcodeFile error:Couldn't open file " + Application.streamingAssetsPath + "/leaf.nc"));
        Assert.Empty(Lines);
    }

    [Fact]
    public void OnlyTheChosenKindIsListedAndMoreComeAtTheScrollsEnd()
    {
        Engine.EchoToConsole = false;
        Scene.Build(Harness.NewData(), Harness.Nowhere, Harness.Nowhere);
        // Forty tab-separated rows; ids that are multiples of 4 are kind 2, the other thirty kind
        // 1.
        string rows = string.Concat(Enumerable.Range(1, 40).Select(i => i + "\t" + (i % 4 == 0 ? 2 : 1) + "\tn" + i + "\tf" + i + "\tnc\n"));
        // The list is registered after the scene is built and before Engine.Run, so the scene
        // lists these rows.
        Resources.Register("gcodelist", new TextAsset("id\tKind\tGameName\tFileName\tExt\n" + rows));
        Engine.Run(0.5f);
        // Only 22 of the 30 kind-1 items are listed at first, and kind 2's n4 is not among them.
        Assert.Equal(22, Items.Count);
        Assert.DoesNotContain("n4", Items);
        // Scrolling to the bottom (0) loads the rest, so all thirty kind-1 names end up listed in
        // id order.
        GameObject.Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
        Engine.Step();
        Assert.Equal(Enumerable.Range(1, 40).Where(i => i % 4 != 0).Select(i => "n" + i), Items);
    }

    [Fact]
    public void GcodeStrokesRunFromG0ToM5AndLinesWithoutXYAddNoPoint()
    {
        string dir = Harness.NewData();
        Engine.Reset(dir, dir, dir);
        // Traced through the expected result: G0 X5 Y5 gives the start, the G1 moves with X and Y
        // add (6,5) and (6,7), G1 Z-1 adds nothing and M5 closes the stroke; after a G0 with only
        // Z the next stroke holds just (8,8); the moves after the last M5 have no M3 and form no
        // group.
        File.WriteAllText(Path.Combine(dir, "t.nc"), "G21\nG90\nG0 X5 Y5\nM3\nG1 X6 Y5 F500\nG1 Z-1\nG1 X6 Y7\nM5\nG0 Z5\nM3\nG1 X8 Y8\nM5\nG0 X1 Y1\nG1 X2 Y2\n");
        GcodePathLoader loader = new GcodePathLoader();
        string loaded = null;
        // The coroutine needs a MonoBehaviour host, so it runs on a fresh ArmManager; the callback
        // keeps the loaded text.
        new GameObject("Host").AddComponent<ArmManager>().StartCoroutine(loader.StartLoadTextAsync(Path.Combine(dir, "t.nc"), t => loaded = t));
        Engine.Run(0.1f);
        Assert.NotNull(loaded);
        Assert.Equal(new[] { new Vector2(5, 5), new Vector2(6, 5), new Vector2(6, 7) }, loader.GetVectorGroups()[0]);
        Assert.Equal(new[] { new Vector2(8, 8) }, loader.GetVectorGroups()[1]);
        Assert.Equal(2, loader.GetVectorGroups().Count);
    }

    [Fact]
    public void DraggingOnThePaperDrawsALineWithoutRepeats()
    {
        Harness.Start();
        // The repeated point at (600, 330) is stored once, and the later click without a drag adds
        // no line.
        Mouse("down 600 330", "drag 600 330", "drag 620 350", "up 620 350", "down 200 100", "up 200 100");
        LineRenderer line = Lines.Single();
        Assert.Equal(2, line.positionCount);
        Near(new Vector3(-0.4f, 0f, 2.1f), line.GetPosition(0));
        // Twenty pixels along each screen axis move 0.2 units in x and z here, from (-0.4, 0, 2.1)
        // to (-0.2, 0, 2.3).
        Near(new Vector3(-0.2f, 0f, 2.3f), line.GetPosition(1));
    }

    [Fact]
    public void LiveDrawingMovesTheArmWithTheMouseAndLiftsOnRelease()
    {
        Harness.Start(seconds: 2f);
        Program.Command("toggle Toggle2");
        int writes = BluetoothLEHardwareInterface.Writes.Count;
        Vector3 start = Arm.runObj.transform.position, point = new Vector3(0f, 0f, 2.6f);
        Mouse("down 640 380");
        Engine.Run(1f);
        // One second must cover more than half the distance to the pressed point, and at least one
        // frame for servo 2 must be written meanwhile.
        Assert.True(Vector3.Distance(Arm.runObj.transform.position, point) < Vector3.Distance(start, point) / 2);
        Assert.Contains(BluetoothLEHardwareInterface.Writes.Skip(writes), w => w.Data[2] == 2);
        Mouse("up 640 380");
        Engine.Run(0.5f);
        Near(new Vector3(0f, 0.4f, 2.6f), Arm.runObj.transform.position);
    }

    [Fact]
    public void SavedLinesComeBackInKind3AndAtTheStart()
    {
        string data = Harness.Start();
        Program.Command("toggle Toggle4");
        Engine.Run(0.1f);
        EventSystem.Click(Content.GetChild(0).gameObject);
        Engine.Run(0.2f);
        List<List<Vector3>> drawn = Lines.Select(Points).ToList();
        Program.Command("click UIHome_Save");
        Assert.Equal("保存成功！请在自定义库中查看。", GameObject.Find("UIMessageBox(Clone)/Message").GetComponent<Text>().text);
        // The second line of linepos.txt holds an index and then each point as x;y;z,
        // tab-separated, with floats as stored, e.g. -0.19999999.
        Assert.Equal("0\t0;0;2.4\t-0.19999999;0;2.6\t0;0;2.8\t0.20000005;0;2.6\t0;0;2.4\t", File.ReadAllLines(Path.Combine(data, "linepos.txt"))[1]);
        Program.Command("toggle Toggle3");
        Engine.Run(0.1f);
        // Kind 3 shows the saved lines as RawImage(Clone) objects with the same points.
        Assert.All(Lines, l => Assert.Equal("RawImage(Clone)", l.gameObject.name));
        Assert.Equal(drawn, Lines.Select(Points));
        // A new start on the same data folder shows the saved lines again at once.
        Harness.Start(data);
        Assert.Equal(drawn, Lines.Select(Points));
    }

    [Theory]
    [InlineData("", "M5\nG0 X1 Y1\nM3\nG1 X2 Y2\nM5\n", "1,1;2,2")]
    [InlineData("", "G0 X0 Y5\nM3\nG1 X0 Y0\nG1 X5 Y0\nM5\n", "0,5;0,0;5,0")]
    [InlineData("", "G0 X1 Y1\nM3\nG1 X2 Y2\nM5\nG00 X3 Y3\nM3\nG1 X4 Y4\nM5\n", "1,1;2,2|3,3;4,4")]
    [InlineData("de-DE", "G0 X1.5 Y2\nM3\nG1 X2.25 Y3\nM5\n", "1.5,2;2.25,3")]
    public void GcodeAfterM5OnTheAxesAndWithG00LoadsEveryPointInAnyCulture(string culture, string gcode, string expected)
    {
        // The rows cover an M5 before any stroke, a three-point path, G00 read like G0, and a
        // comma-decimal culture.
        string dir = Harness.NewData();
        Engine.Reset(dir, dir, dir);
        File.WriteAllText(Path.Combine(dir, "t.nc"), gcode);
        GcodePathLoader loader = new GcodePathLoader();
        CultureInfo was = CultureInfo.CurrentCulture;
        try
        {
            // The culture is swapped only around the load and restored in finally; the de-DE row
            // checks that dots are still read as decimal points.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            new GameObject("Host").AddComponent<ArmManager>().StartCoroutine(loader.StartLoadTextAsync(Path.Combine(dir, "t.nc")));
            Engine.Run(0.1f);
            Assert.True(loader.GcodeReady);
        }
        finally { CultureInfo.CurrentCulture = was; }
        // A null group prints as "null", so it shows in the failure message instead of throwing.
        Assert.Equal(expected, string.Join("|", loader.GetVectorGroups().Select(g => g == null ? "null" : string.Join(";", g.Select(p => Xy(p.x) + "," + Xy(p.y))))));
    }

    [Fact]
    public void TheOtherStrokeDrawersDrawEveryStrokeAndPoint()
    {
        Harness.Start();
        Program.Command("toggle Toggle4");
        Engine.Run(0.1f);
        EventSystem.Click(Content.GetChild(0).gameObject);
        Engine.Run(0.2f);
        Call("DrawLoadedStrokes", "");
        // Drawing the loaded strokes again appends three more lines rather than replacing them.
        Assert.Equal(new[] { 5, 2, 4, 5, 2, 4 }, Lines.Select(l => l.positionCount));
        Set(Arm, "voiceManager", null);
        Call("LoadHanziWithBegin", "云");
        // LoadHanziWithBegin replaces the lines with 云's four strokes, and ShowReadStrokes then
        // appends the same four again.
        Assert.Equal(new[] { 5, 6, 10, 4 }, Lines.Select(l => l.positionCount));
        Call("ShowReadStrokes");
        Assert.Equal(new[] { 5, 6, 10, 4, 5, 6, 10, 4 }, Lines.Select(l => l.positionCount));
        Call("LoadHanziWithClear", "白");
        // LoadHanziWithClear and LoadHanzi each leave only the new character's lines: five for 白,
        // two for 人.
        Assert.Equal(5, Lines.Count);
        Call("LoadHanzi", "人");
        Assert.Equal(2, Lines.Count);
    }

    [Fact]
    public void TheOtherDrawLineHelpersConnectSendAndAnswerAsMeant()
    {
        Harness.Start();
        Call("HandleThirdScanResult", "SensorTag", "AA:01");
        Assert.Equal("Connect AA:01", BluetoothLEHardwareInterface.Calls.Last(c => c.StartsWith("Connect")));
        foreach (string flush in new[] { "FlushWriteQueue", "ProcessWriteQueue" })
        {
            ((Queue<NameRecord>)Field("commandQueue")).Enqueue(new NameRecord { Frames = "FA AF 01 04&FA AF 02 04", Delay = 5 });
            int writes = BluetoothLEHardwareInterface.Writes.Count;
            Call(flush);
            // Both flush methods write each '&'-separated frame of the queued command as its own
            // write, in order.
            Assert.Equal(new[] { "FA-AF-01-04", "FA-AF-02-04" }, BluetoothLEHardwareInterface.Writes.Skip(writes).Select(w => BitConverter.ToString(w.Data)));
        }
        Call("ShowConfirmDialog");
        Program.Command("click Btns_RightBtn");
        Call("ShowContinueDialog");
        Program.Command("click Btns_RightBtn");
        Assert.True(Harness.Logged("Message Box click NO."));
        Call("LoadGcodeFileToLines", "star.nc");
        Set(Field("strokeTable"), "sections", new Dictionary<string, Dictionary<string, string>> { { "云", new Dictionary<string, string> { { "color2", "http://127.0.0.1/v.txt" } } } });
        Set(Arm, "currentFile", "云");
        // With 云 as the current file, stroke index 0 returns the section's color2 entry.
        Assert.Equal("http://127.0.0.1/v.txt", Call("GetStrokeSuffix", 0));
    }

    [Theory]
    [InlineData("InitializeIdle", "ik", 2, 1131, 560, 1700)]
    [InlineData("InitializeScene", "   ", 2, 1862, 1432, 355)]
    [InlineData("InitializeScene", "   ", 3, 1262, 427, 661)]
    public void TheOtherStartsSetTheArmKindsPosition(string start, string usbObject, int kind, float x, float y, float z)
    {
        Harness.Start();
        new GameObject(usbObject).AddComponent<UsbCom>();
        Arm.armKind = kind;
        Call(start);
        // Each start sets armPosition for the chosen kind; InitializeScene gives different values
        // for kinds 2 and 3.
        Assert.Equal(new Vector3(x, y, z), Field("armPosition"));
    }
}
