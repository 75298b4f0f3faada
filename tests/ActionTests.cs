/*
 * Drives the servo action player through the harness. Each test calls Harness.Start first and
 * opens or builds the objects it needs. It then feeds commands or calls, advances engine time with
 * Engine.Run, and checks the scene, the servo items and the lines collected in Engine.Logs. The
 * timing asserts depend on how much time each Run covers, so changing a duration can move a log
 * line into or out of its window. Two tests change sys settings through ConfigLoader's private
 * table and put the values back in finally blocks, so later tests see uimode 1 and servonum 16
 * again.
 */
using System.IO;
using System.Linq;
using PriveRia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The servo action player: UIHome with its ServoItems, RecordFileParser, TabFileTest and the shipped .hts files.
public class ActionTests
{
    /// <summary>
    /// Runs 0.1 s after the show command so the instance exists, and checks that UIHome_Refresh
    /// sits under the clone before that clone's UIHome component is returned.
    /// </summary>
    static UIHome ShowHome()
    {
        Harness.Start();
        Program.Command("show UIHome");
        Engine.Run(0.1f);
        Assert.Equal("UIHome(Clone)", GameObject.Find("UIHome_Refresh").transform.parent.name);
        return GameObject.Find("UIHome(Clone)").GetComponent<UIHome>();
    }

    /// <summary>
    /// Returns the ServoItem of each child of MainGird in child order, so index 2 is the third
    /// servo, which has ID 3 in the tests below.
    /// </summary>
    static ServoItem[] Items(UIHome home)
    {
        Transform grid = home.transform.Find("MainGird");
        return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<ServoItem>()).ToArray();
    }

    /// <summary>
    /// Counts matching log lines rather than only checking for one, so a repeated step such as a
    /// second 0/2 line is seen.
    /// </summary>
    static int Count(string text)
    {
        return Engine.Logs.Count(line => line.Contains(text));
    }

    [Fact]
    public void RefreshLoadsTheInitFileMakesAServoItemPerServoAndRunsEachRecordAfterItsDelay()
    {
        UIHome home = ShowHome();
        Program.Command("click UIHome_Refresh");
        // Refresh sets ResText to the init file's path at once, before any engine time passes.
        Assert.EndsWith("/action/初始化.hts", GameObject.Find("ResText").GetComponent<Text>().text);
        Engine.Run(0.1f);
        ServoItem[] items = Items(home);
        // Sixteen items with IDs 1 to 16 follow the servonum of 16 that the fewer-servos test
        // restores.
        Assert.Equal(16, items.Length);
        Assert.Equal(Enumerable.Range(1, 16), items.Select(item => item.GetID()));
        Assert.Equal(new[] { "90", "45", "135", "90" }, items.Take(4).Select(item => item.angleText.text));
        Assert.True(Harness.Logged("动作： 0/2 ; 500"));
        // After 0.1 + 5 s the second record has logged but not the third; one more second brings
        // the third and ends the run, so these durations bound each record's delay.
        Engine.Run(5f);
        Assert.True(Harness.Logged("动作： 1/2 ; 5120"));
        Assert.False(Harness.Logged("动作： 2/2"));
        Engine.Run(1f);
        Assert.True(Harness.Logged("动作： 2/2 ; 200"));
        Assert.False(home.onPlayAction);
    }

    [Fact]
    public void StopCancelsTheRunAndRunPlaysItFromTheStart()
    {
        ShowHome();
        Program.Command("click UIHome_Refresh");
        Engine.Run(0.1f);
        // Stopping right after the first record means that seven seconds later no 1/2 line has
        // appeared.
        Program.Command("click UIHome_Stop");
        Engine.Run(7f);
        Assert.Equal(0, Count("动作： 1/2"));
        Program.Command("click UIHome_Run");
        Engine.Run(7f);
        // There are two 0/2 lines, one from the Refresh run and one from Run, which starts again
        // at the first record; the single 2/2 line shows that the new run finished.
        Assert.Equal(2, Count("动作： 0/2"));
        Assert.Equal(1, Count("动作： 2/2"));
    }

    [Fact]
    public void TogglesSwitchTheControlFlagAndUimodeZeroStartsInRunMode()
    {
        UIHome home = ShowHome();
        // Uicontrol starts true under uimode 1 and follows the two toggles.
        Assert.True(home.Uicontrol);
        Program.Command("toggle Toggle2");
        Assert.False(home.Uicontrol);
        Program.Command("toggle Toggle1");
        Assert.True(home.Uicontrol);

        // Reads ConfigLoader's private table field by reflection to change sys/uimode for this
        // test only; the finally block puts 1 back.
        var table = (TextSectionLoader)typeof(ConfigLoader).GetField("table", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConfigLoader.Instance);
        table.SetIntSection("sys", "uimode", 0);
        try
        {
            // A second ShowHome picks up uimode 0, so Uicontrol is false and Toggle2 is on.
            home = ShowHome();
            Assert.False(home.Uicontrol);
            Assert.True(home.transform.Find("Toggle2").GetComponent<Toggle>().isOn);
        }
        finally
        {
            table.SetIntSection("sys", "uimode", 1);
        }
    }

    [Fact]
    public void FewerThan16ServosMakeAnItemEachAndTheActionRuns()
    {
        var table = (TextSectionLoader)typeof(ConfigLoader).GetField("table", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConfigLoader.Instance);
        table.SetIntSection("sys", "servonum", 8);
        try
        {
            UIHome home = ShowHome();
            Program.Command("click UIHome_Refresh");
            Engine.Run(0.1f);
            // With servonum 8 only IDs 1 to 8 are built, and the action still starts with no
            // IndexOutOfRangeException logged.
            Assert.Equal(Enumerable.Range(1, 8), Items(home).Select(item => item.GetID()));
            Assert.True(Harness.Logged("动作： 0/2 ; 500"));
            Assert.False(Harness.Logged("IndexOutOfRangeException"));
        }
        finally
        {
            table.SetIntSection("sys", "servonum", 16);
        }
    }

    [Fact]
    public void ServoItemSliderShowsItsAngleAndSaveFileWritesTheCourseImage()
    {
        UIHome home = ShowHome();
        Program.Command("click UIHome_Refresh");
        // Seven seconds lets the init action finish before the slider is moved.
        Engine.Run(7f);
        ServoItem item = Items(home)[2];
        item.slider.value = 33;
        // Setting the slider value updates angleText at once, with no frame run.
        Assert.Equal("33", item.angleText.text);

        item.SaveFile(new Texture2D(4, 4));
        // The third item has ID 3, so SaveFile writes course3.jpg under courseWork.
        Assert.True(File.Exists(Application.persistentDataPath + "/courseWork/course3.jpg"));
        Assert.False(Harness.Logged("Exception"));
    }

    [Fact]
    public void TabFileTestLogsCountFirstServoAndTimeOfBothFiles()
    {
        Harness.Start();
        GameObject go = new GameObject("GameObject");
        go.AddComponent<UsbCom>();
        TabFileTest tab = go.AddComponent<TabFileTest>();
        // Runs RunBegin, then RunAction, each followed by 0.1 s so its file load ends before the
        // next one starts.
        foreach (var run in new System.Action[] { tab.RunBegin, tab.RunAction })
        {
            run();
            Engine.Run(0.1f);
        }
        var logs = Engine.Logs.ToList();
        // Each load logs the marker and then three lines; the first and last marker positions pick
        // out the two files, giving 3, 90, 25 and then 4, 70, 40.
        int first = logs.IndexOf("ActionFile isDone:"), second = logs.LastIndexOf("ActionFile isDone:");
        Assert.Equal(new[] { "3", "90", "25" }, logs.Skip(first + 1).Take(3));
        Assert.Equal(new[] { "4", "70", "40" }, logs.Skip(second + 1).Take(3));
        Assert.False(Harness.Logged("Exception"));
    }

    static RecordFileParser Load(string path, out bool loaded)
    {
        RecordFileParser parser = new RecordFileParser();
        bool called = false;
        GameObject.Find("GameManager").GetComponent<UsbCom>().StartCoroutine(parser.LoadFile("file:///" + path, data => called = true));
        Engine.Run(0.1f);
        loaded = called;
        return parser;
    }

    [Fact]
    public void ParserKeepsOnlyFBRecordsClampsServoColumnsAndReadsTheDelayBytes()
    {
        string data = Harness.Start();
        // The 109 bytes hold three 33-byte records at offsets 0, 33 and 66, then a 10-byte tail at
        // 99 that also begins with 0xFB.
        byte[] bytes = new byte[33 * 3 + 10];
        bytes[0] = 0xFB; bytes[33] = 0xFC; bytes[66] = 0xFB; bytes[99] = 0xFB;
        bytes[66 + 8] = 11; bytes[66 + 27] = 22; bytes[66 + 28] = 33; bytes[66 + 29] = 0x01; bytes[66 + 30] = 0x2C;
        File.WriteAllBytes(data + "/a.hts", bytes);
        RecordFileParser parser = Load(data + "/a.hts", out bool loaded);
        Assert.True(loaded);
        // The two records are at offsets 0 and 66: the 0xFC record is dropped and the short tail
        // is not counted, so record 1 is the one at offset 66.
        Assert.Equal(2, parser.GetRecords().Count);
        // Column -5 clamps to offset 8, giving 11, and column 40 clamps to offset 27, giving 22.
        Assert.Equal(11, parser.GetClampedValueAt8(1, -5));
        Assert.Equal(22, parser.GetClampedValueAt8(1, 40));
        Assert.Equal(33, parser.GetValueAt28(1));
        // Three bytes are read from offset 29; the third is the untouched zero at offset 31.
        Assert.Equal(new byte[] { 0x01, 0x2C, 0 }, parser.GetStatusBytesAt29(1));
    }

    [Fact]
    public void MissingActionFileLogsAnErrorAndLoadsNothing()
    {
        string data = Harness.Start();
        // No file is written, so the callback never runs, no records load and an error line is
        // logged.
        RecordFileParser parser = Load(data + "/none.hts", out bool loaded);
        Assert.False(loaded);
        Assert.Empty(parser.GetRecords());
        Assert.True(Harness.Logged("ActionFile error:"));
    }
}
