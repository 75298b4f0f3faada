/*
 * Drives the example scene as a user would, through Program.Command, Engine steps and the fake
 * BluetoothLEHardwareInterface, and checks what the arm's DrawLine produces: one line per stroke
 * of a searched character, message boxes for bad input, the servo and LED frames written during a
 * run, and stop and one-step behaviour. Other tests build a bare DrawLine or UsbCom and reach
 * private members by reflection, so they rely on those names. The static helpers look everything
 * up again on each access, so they see the scene from the latest Harness.Start or Engine.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Write a character with the arm, through the example's scene.
public class ArmTests
{
    /// <summary>
    /// Whole frames in BitConverter.ToString form; they match what FramesCarryTheirChecksum expects
    /// from SetServoLed(0, 1) and SetServoLed(0, 0).
    /// </summary>
    const string LedOn = "FA-AF-00-04-01-00-00-00-05-ED", LedOff = "FA-AF-00-04-00-00-00-00-04-ED";

    static DrawLine Arm { get { return GameObject.Find("Arm1").GetComponent<DrawLine>(); } }
    /// <summary>
    /// Returns DrawLine's own private list, so a test sees lines added or cleared after the read.
    /// </summary>
    static List<LineRenderer> Lines { get { return (List<LineRenderer>)Field(Arm, "lineRenderers"); } }
    static string Status { get { return GameObject.Find("UIHome_Debug").GetComponent<Text>().text; } }
    /// <summary>
    /// Null when no message box exists, which lets a test check that the box was closed.
    /// </summary>
    static string Box { get { GameObject m = GameObject.Find("UIMessageBox(Clone)/Message"); return m ? m.GetComponent<Text>().text : null; } }
    /// <summary>
    /// Every recorded write, in order, as dash-separated hex so it compares with LedOn and LedOff.
    /// </summary>
    static List<string> Frames { get { return BluetoothLEHardwareInterface.Writes.Select(w => BitConverter.ToString(w.Data)).ToList(); } }
    /// <summary>
    /// Only non-public instance fields are found with these flags; a wrong name makes GetField
    /// return null and GetValue throw.
    /// </summary>
    static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

    static void Find(string text) { Program.Command("type InputField_Find " + text); Engine.Step(); }
    static void RunUntil(Func<bool> done, Action eachFrame = null)
    {
        // At most 5000 frames, with eachFrame called after each step; the Assert then fails the
        // test instead of letting it hang when the condition never comes true.
        for (int i = 0; i < 5000 && !done(); i++) { Engine.Step(); eachFrame?.Invoke(); }
        Assert.True(done());
    }

    [Fact]
    public void FindDrawsTheStrokesAsLinesAndPlaysThePinyin()
    {
        Harness.Start();
        Find("云");
        Assert.Equal(4, Lines.Count);
        Assert.All(Lines, l => Assert.Equal("Line(Clone)", l.gameObject.name));
        // The expected start works out to (0.158, 0, 2.059): x = 1 − 0.342 − 0.5 and z = 1 − 0.641
        // + 1.7.
        Assert.Equal(new Vector3(1f - 0.342f - 0.5f, 0f, 1f - 0.641f + 1.7f), Lines[0].GetPosition(0));
        Assert.Equal("yun2", GameObject.Find("GameManager").GetComponent<AudioSource>().clip.name);
        Assert.Equal("00:15:83:00:86:01", BluetoothLEHardwareInterface.Writes.Last().Address);
    }

    [Fact]
    public void InputThatIsNotChineseAsksForAHanzi()
    {
        Harness.Start();
        Find("a");
        Assert.Equal("请输入汉字！", Box);
        Assert.Empty(Lines);
    }

    [Fact]
    public void CharacterWithoutDataIsNotCollected()
    {
        Harness.Start();
        Find("我");
        Assert.Equal("抱歉！搜索的汉字还未收录！", Box);
    }

    [Fact]
    public void RunFollowsEveryStrokeSendsFramesAndSpeaksTheMeaning()
    {
        Harness.Start();
        Find("云");
        List<Vector3> path = new List<Vector3>();
        List<string> sounds = new List<string>();
        AudioSource source = GameObject.Find("GameManager").GetComponent<AudioSource>();
        AudioClip clip = source.clip;
        Program.Command("click UIHome_Run");
        // Each frame after the click records the pen object's position and, when the AudioSource
        // clip changes, the new clip's name, until the status shows the path is done.
        RunUntil(() => Status == "路径计算完成！", () =>
        {
            path.Add(Arm.runObj.transform.position);
            // Assigning clip inside the condition records each change once, not again on every
            // later frame.
            if (source.clip != clip) sounds.Add((clip = source.clip).name);
        });
        // Every stroke's start point must lie within 0.001 of some recorded position, so the pen
        // reached each stroke.
        Assert.All(Lines, l => Assert.Contains(path, p => Vector3.Distance(p, l.GetPosition(0)) < 0.001f));
        Assert.Equal(new[] { "1", "1", "5", "4" }, sounds);
        // The extra second is given before the frames are read, since the last of them must be
        // LedOff.
        Engine.Run(1f);
        List<string> frames = Frames;
        // If LedOn was never sent, IndexOf gives −1 and Skip(−1) skips nothing, so all writes are
        // checked.
        int on = frames.IndexOf(LedOn);
        Assert.Equal(LedOff, frames.Last());
        // the IK keeps the angles inside armKind 2's clamps; the frames with the pen down (level 2) come one run a
        // stroke, and the elbow (servo 3) is more bent for the top stroke, near the base, than for the bottom one
        List<byte[]> servos = BluetoothLEHardwareInterface.Writes.Skip(on).Select(w => w.Data).Where(d => d[3] == 1).ToList();
        // In the kept frames byte 2 is the servo number and byte 4 its angle; LED frames such as
        // LedOn carry 04 in byte 3 and were filtered out above.
        Assert.All(servos, d => Assert.True(d[2] == 1 ? d[4] < 135 : d[2] == 2 ? d[4] > 1 && d[4] < 120 : d[4] > 60));
        List<List<int>> strokes = new List<List<int>>();
        bool down = false;
        foreach (byte[] d in servos)
        {
            // A new stroke starts only when byte 7 turns to 2 after a frame where it was not, so
            // consecutive pen-down frames count as one stroke.
            if (d[7] == 2 && !down) strokes.Add(new List<int>());
            down = d[7] == 2;
            if (down && d[2] == 3) strokes.Last().Add(d[4]);
        }
        Assert.Equal(4, strokes.Count);
        // Every elbow angle of the first stroke must be below every one of the fourth.
        Assert.True(strokes[0].Max() < strokes[3].Min());
        Assert.True(Harness.Logged("aai/aai_tts"));
    }

    [Fact]
    public void StopClearsTheLinesAndTurnsTheLedOff()
    {
        Harness.Start();
        Find("白");
        Program.Command("click UIHome_Run");
        Engine.Run(2f);
        Program.Command("click UIHome_Stop");
        Assert.Empty(Lines);
        Assert.Null(GameObject.Find("Line(Clone)"));
        Assert.Equal(LedOff, Frames.Last());
        Assert.Equal("准备完成！", Status);
    }

    [Fact]
    public void OneStepAsksBeforeEachNextStroke()
    {
        Harness.Start();
        // The OneStep preference is set before the run, which then pauses for confirmation between
        // strokes.
        PlayerPrefs.SetInt("OneStep", 1);
        Find("人");
        Program.Command("click UIHome_Run");
        RunUntil(() => Box == "点击 确定按钮 继续写下一笔");
        Assert.Equal("确定", GameObject.Find("Btns_LeftBtn_Label").GetComponent<Text>().text);
        Vector3 waiting = Arm.runObj.transform.position;
        Engine.Run(2f);
        Assert.Equal(waiting, Arm.runObj.transform.position);
        Program.Command("click Btns_LeftBtn");
        RunUntil(() => Status == "路径计算完成！");
        // 人 has two strokes (LibraryTests draws two lines for it), so one confirmation lets the
        // run finish with no box left.
        Assert.Null(Box);
    }

    [Fact]
    public void PathLoaderReadsTheMediansAsStrokes()
    {
        Engine.Reset(Harness.NewData(), Path.Combine(Scene.Root(), "src", "Resources"), Harness.NewData());
        PathLoader.GetInstance().LoadFromResources(null, @"data\白");
        List<List<Vector2>> strokes = PathLoader.GetInstance().GetPaths();
        Assert.Equal(5, strokes.Count);
        // Points stay in the data's own coordinates, e.g. (449, 809), unlike the scene positions
        // of the drawn lines.
        Assert.Equal(new Vector2(449, 809), strokes[0][0]);
        PathLoader.GetInstance().LoadFromResources(null, @"data\我");
        // Loading a character without data leaves the path list empty rather than keeping 白's five
        // strokes.
        Assert.Empty(PathLoader.GetInstance().GetPaths());
    }

    [Theory]
    [InlineData(1, 200, 250, 300, "01-01-87", "02-01-00", "03-01-3C")]
    [InlineData(2, 10, 200, 30, "01-01-64", "02-01-01", "03-01-3C")]
    [InlineData(3, 220, 100, 250, "01-01-C8", "02-01-BE", "03-01-00")]
    public void JointAnglesBecomeServoAnglesWithinTheArmsLimits(int armKind, float a1, float a2, float a3, string s1, string s2, string s3)
    {
        Engine.Reset(Harness.NewData(), Harness.NewData(), Harness.NewData());
        DrawLine draw = new GameObject("Arm").AddComponent<DrawLine>();
        draw.armKind = armKind;
        // The DrawLine is built outside the scene, so its private usbCom is set by hand to a fresh
        // UsbCom.
        typeof(DrawLine).GetField("usbCom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(draw, new GameObject("GameManager").AddComponent<UsbCom>());
        ((Queue<PositionRecord>)Field(draw, "angleQueue")).Enqueue(new PositionRecord { Position = new Vector3(a1, a2, a3), Time = 10, Delay = 1, State = 1 });
        // ReadActionPos must turn the queued record into exactly one command, as Single requires,
        // whose Frames joins one frame per servo with '&'.
        typeof(DrawLine).GetMethod("ReadActionPos", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(draw, null);
        string[] frames = ((Queue<NameRecord>)Field(draw, "commandQueue")).Single().Frames.Split('&');
        // Characters 6 to 13 of a frame such as "FA AF 01 01 87 ..." are "01 01 87": servo number,
        // the next byte and the angle, dashed to match the expected hex (87 is 135, 3C is 60).
        Assert.Equal(new[] { s1, s2, s3 }, frames.Select(f => f.Substring(6, 8).Replace(' ', '-')));
    }

    [Fact]
    public void FramesCarryTheirChecksum()
    {
        UsbCom usb = new GameObject("GameManager").AddComponent<UsbCom>();
        // In each expected frame the byte before ED is the low byte of the sum of the six bytes
        // after FA AF, e.g. 03+01+C8+C8 = 0x194 gives 94.
        Assert.Equal("FA AF 01 01 69 0A 00 01 76 ED", usb.SendServo(1, 105, 10, new byte[] { 0, 1 }));
        Assert.Equal("FA AF 00 04 01 00 00 00 05 ED", usb.SetServoLed(0, 1));
        Assert.Equal("FA AF 03 01 C8 C8 00 00 94 ED", usb.SendServo(3, 200, 200, new byte[2]));
        Assert.Equal(new byte[] { 0xFA, 0xAF, 0x00, 0x04, 0x00, 0x00, 0x00, 0x00, 0x04, 0xED }, usb.HexToByte(usb.SetServoLed(0, 0)));
    }

    [Theory]
    [InlineData("云", true)]
    [InlineData("一", true)]
    [InlineData("龻", true)]
    [InlineData("龼", false)]
    [InlineData("a", false)]
    [InlineData("", false)]
    public void OnlyAChineseCharacterIsSearched(string text, bool cjk)
    {
        // 龻 passes and 龼 fails, marking where the accepted range ends; Latin letters and the empty
        // string are rejected.
        Assert.Equal(cjk, new GameObject("Arm").AddComponent<DrawLine>().IsChinese(text));
    }

    static object Call(object o, string method, params object[] args) { return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args); }

    [Fact]
    public void EveryServoWriteStepWritesItsPacket()
    {
        Harness.Start();
        foreach (string context in new[] { "BleStopContext", "BleWriteContext" })
        {
            // The two nested step classes are private and keep the DrawLine in fields whose names
            // differ only in case, owner and Owner.
            Type type = typeof(DrawLine).GetNestedType(context, BindingFlags.NonPublic);
            object steps = Activator.CreateInstance(type, true);
            type.GetField(context == "BleStopContext" ? "owner" : "Owner", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(steps, Arm);
            // Every one-parameter method declared on the context itself is treated as a write step
            // and called with "FFE1"; each must add exactly one write.
            foreach (MethodInfo step in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.DeclaringType == type && m.GetParameters().Length == 1))
            {
                int before = BluetoothLEHardwareInterface.Writes.Count;
                step.Invoke(steps, new object[] { "FFE1" });
                Assert.Equal(before + 1, BluetoothLEHardwareInterface.Writes.Count);
            }
        }
    }

    [Fact]
    public void QueuedCommandsSendEachOfTheirFrames()
    {
        Harness.Start();
        UsbCom usb = GameObject.Find("GameManager").GetComponent<UsbCom>();
        string[] frames = { usb.SendServo(1, 105, 2, new byte[2]), usb.SendServo(2, 60, 2, new byte[2]), usb.SendServo(3, 120, 2, new byte[2]) };
        Queue<NameRecord> queue = (Queue<NameRecord>)Field(Arm, "commandQueue");
        foreach (string method in new[] { "SendHexQueue", "SendCommandQueue" })
        {
            int before = BluetoothLEHardwareInterface.Writes.Count;
            queue.Clear();
            queue.Enqueue(new NameRecord { Frames = string.Join("&", frames), Delay = 5 });
            Call(Arm, method);
            // Both send methods must write all three frames of the one queued command, in order,
            // with Trim dropping spaces around each frame.
            Assert.Equal(frames.Select(f => f.Trim().Replace(' ', '-')), Frames.Skip(before));
        }
        Engine.Run(0.5f);
        // Half a second later no Unity message about a failed Invoke of a DrawLine method may
        // appear, so any delayed call left by the sends names an existing method.
        Assert.False(Harness.Logged("Trying to Invoke method: DrawLine."));
    }

    [Theory]
    [InlineData(2, 4, 3)]
    [InlineData(1, 4, 2)]
    [InlineData(1, 1, 3)]
    public void JointQueueJoinsTheServoFrames(int armKind, int score, int count)
    {
        Engine.Reset(Harness.NewData(), Harness.NewData(), Harness.NewData());
        DrawLine draw = new GameObject("Arm").AddComponent<DrawLine>();
        draw.armKind = armKind;
        UsbCom usb = new GameObject("GameManager").AddComponent<UsbCom>();
        typeof(DrawLine).GetField("usbCom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(draw, usb);
        ((Queue<PositionRecord>)Field(draw, "angleQueue")).Enqueue(new PositionRecord { Position = new Vector3(100, 60, 120), Time = 2, Delay = 2, State = score });
        // Each row yields one command: kind 2 gives three frames, kind 1 gives two with State 4
        // and three with State 1, and every frame parses to ten bytes.
        Call(draw, "SendJointQueue");
        string[] frames = ((Queue<NameRecord>)Field(draw, "commandQueue")).Single().Frames.Split('&');
        Assert.Equal(count, frames.Length);
        Assert.All(frames, f => Assert.Equal(10, usb.HexToByte(f).Length));
    }

    [Theory]
    [InlineData("DrawPaths")]
    [InlineData("DrawPathsFromLoader")]
    [InlineData("DrawPathsWithOffset")]
    public void LoadedPathsBecomeLinesOfTheirPoints(string method)
    {
        Harness.Start();
        List<List<Vector2>> groups = (List<List<Vector2>>)Field(Field(Arm, "gcodeLoader"), "groups");
        groups.Add(new List<Vector2> { new Vector2(10, 20), new Vector2(15, 25), new Vector2(20, 30) });
        groups.Add(new List<Vector2> { new Vector2(40, 20), new Vector2(45, 25) });
        Call(Arm, method, "");
        Assert.Equal(new[] { 3, 2 }, Lines.Select(l => l.positionCount));
        Assert.All(Lines, l => Assert.Equal(l.positionCount, Enumerable.Range(0, l.positionCount).Select(l.GetPosition).Distinct().Count()));
    }

    [Fact]
    public void RecordedStepsMoveFromTheLastPositionTowardTheArm()
    {
        Harness.Start();
        Queue<PositionRecord> queue = (Queue<PositionRecord>)Field(Arm, "angleQueue");
        // Two default records are queued first and Skip(2) later drops them, so only records
        // appended by RecordArmPosition are checked.
        queue.Enqueue(new PositionRecord());
        queue.Enqueue(new PositionRecord());
        typeof(DrawLine).GetField("drawState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Arm, 3);
        Vector3 last = new Vector3(400, 400, 400);
        typeof(DrawLine).GetField("lastPosition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Arm, last);
        Call(Arm, "RecordArmPosition");
        List<Vector3> steps = queue.Skip(2).Select(r => r.Position).ToList();
        Vector3 arm = steps.Last();
        Assert.Equal(10, steps.Count);
        // Taking the last new record as the arm position, there must be ten steps and the first
        // nine must each lie nearer to it than (400, 400, 400) did.
        Assert.All(steps.Take(9), p => Assert.True(Vector3.Distance(p, arm) < Vector3.Distance(last, arm)));
    }
}
