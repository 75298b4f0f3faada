/*
 * xUnit tests that start the app through Harness and check how UIManager shows, layers, hides and
 * restores windows. They also cover the message box, the toast, Escape handling, the first-run
 * policy, and a config and a locale edge case. Most tests call SecondStart, so the first-run
 * window is already past. Input goes in as Program.Command strings such as "click name", "key
 * Escape" and "mouse drag x y". Time advances through Engine.Run and Engine.Step.
 */
using System.Globalization;
using PriveRia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// Fetched on every access instead of stored, so no test keeps a manager reference from an
    /// earlier start.
    /// </summary>
    static UIManager Manager { get { return UIManager.GetInstance(); } }

    static string Text(string name)
    {
        // GameObject.Find only returns active objects, so a hidden or missing name makes this
        // throw instead of yielding some text.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    // A second start: the first-run policy window is behind us, UIDraw is the current window.
    static void SecondStart()
    {
        string data = Harness.Start();
        // The string returned by the first start is handed to the second;
        // FirstRunOpensThePolicyOnce shows that this second start skips the policy window.
        Harness.Start(data);
    }

    [Fact]
    public void WindowsOpenUnderTheirLayerRootAndReopenWithoutASecondInstance()
    {
        SecondStart();
        UIBaseWindow setup = Manager.ShowWindow(WindowId.Setup);
        Assert.Same(Manager.UINormalWindowRoot, setup.transform.parent);
        Assert.True(Manager.IsWindowsShow(WindowId.Setup));
        Assert.Same(setup, Manager.GetCurWindows());

        Manager.HideWindow(WindowId.Setup);
        Assert.False(Manager.IsWindowsShow(WindowId.Setup));
        Assert.Null(GameObject.Find("UISetup(Clone)"));

        Assert.Same(setup, Manager.ShowWindow(WindowId.Setup));
        // The root holds two children, the reopened Setup and one other, so the second ShowWindow
        // reused the hidden instance instead of adding a clone.
        Assert.Equal(1, Manager.UINormalWindowRoot.childCount - 1);

        Manager.ShowMessageBox("x");
        Assert.Same(Manager.UIPopUpWindowRoot, GameObject.Find("UIMessageBox(Clone)").transform.parent);
        Manager.ShowUIBuff("y");
        Assert.Same(Manager.UIFixedWidowRoot, GameObject.Find("UIBuff(Clone)").transform.parent);
    }

    [Fact]
    public void TheBackSequenceBringsBackTheWindowsAWindowHid()
    {
        SecondStart();
        UIBaseWindow draw = Manager.GetCurWindows();
        // Setting the Setup prefab's BackMode to HideOther makes opening Setup hide Draw and
        // record it, which ReturnWindow later undoes.
        Resources.Load<GameObject>("UIPrefab/UISetup").GetComponent<UIBaseWindow>().windowData.BackMode = BackMode.HideOther;

        Manager.ShowWindow(WindowId.Setup);
        Assert.False(Manager.IsWindowsShow(WindowId.Draw));

        Assert.True(Manager.ReturnWindow());
        Assert.False(Manager.IsWindowsShow(WindowId.Setup));
        Assert.True(Manager.IsWindowsShow(WindowId.Draw));
        Assert.Same(draw, Manager.GetCurWindows());
        // One return empties the back sequence, so a second call reports there is nothing to go
        // back to.
        Assert.False(Manager.ReturnWindow());
    }

    [Fact]
    public void MessageBoxInItsThreeForms()
    {
        SecondStart();
        Manager.ShowMessageBox("one");
        Program.Command("click Btns_CenterBtn");
        Assert.False(Manager.IsWindowsShow(WindowId.MessageBox));

        string clicked = null;
        // The single-button form shows only the centre button, labelled with the given text, and
        // passes the clicked GameObject to the callback.
        Manager.ShowMessageBox("named", "好", go => clicked = go.name);
        Assert.Equal("好", Text("Btns_CenterBtn_Label"));
        Assert.Null(GameObject.Find("Btns_LeftBtn"));
        Program.Command("click Btns_CenterBtn");
        Assert.Equal("Btns_CenterBtn", clicked);
        // Closing here keeps the next ShowMessageBox from building on the open box.
        Program.Command("click Btns_Close");

        // The two-button form drops the centre button and wires the left and right buttons to
        // their own callbacks.
        Manager.ShowMessageBox("two", "左", go => clicked = go.name, "右", go => clicked = go.name);
        Assert.Equal("two", Text("Message"));
        Assert.Null(GameObject.Find("Btns_CenterBtn"));
        Program.Command("click Btns_RightBtn");
        Assert.Equal("Btns_RightBtn", clicked);
        Program.Command("click Btns_Close");
        Assert.False(Manager.IsWindowsShow(WindowId.MessageBox));
    }

    [Fact]
    public void UIDrawButtonsOpenTheAboutBoxTheSavedBoxAndSetup()
    {
        SecondStart();
        Program.Command("click UIHome_User");
        Assert.StartsWith("示例工作室出品", Text("Message"));
        Program.Command("click Btns_Close");
        Program.Command("click UIHome_Save");
        Assert.Equal("保存成功！请在自定义库中查看。", Text("Message"));
        Program.Command("click UIHome_Setup");
        Assert.True(Manager.IsWindowsShow(WindowId.Setup));
    }

    [Fact]
    public void FirstRunOpensThePolicyOnce()
    {
        string data = Harness.Start();
        Assert.True(Manager.IsWindowsShow(WindowId.Policy));
        // The first start also writes the default speed of 1 alongside the firstrun flag.
        Assert.Equal(1, PlayerPrefs.GetInt("firstrun"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("speed"));

        Harness.Start(data);
        Assert.False(Manager.IsWindowsShow(WindowId.Policy));
        Assert.True(Manager.IsWindowsShow(WindowId.Draw));
    }

    [Fact]
    public void ToastShowsFadesAndHidesAndRestartsOnASecondMessage()
    {
        SecondStart();
        Manager.ShowUIBuff("电量低");
        Assert.Equal("电量低", Text("PowerPer"));
        Assert.NotNull(GameObject.Find("Frame"));
        // The second message arrives 4s into the first one's display and restarts the clock.
        // Another 4s later its alpha is still 1, by 6s it has begun to fade, and by 7s both Frame
        // and PowerPer are gone.
        Engine.Run(4f);
        Manager.ShowUIBuff("再来");
        Engine.Run(4f);
        Assert.Equal("再来", Text("PowerPer"));
        Assert.Equal(1f, GameObject.Find("PowerPer").GetComponent<Text>().color.a);
        Engine.Run(2f);
        Assert.True(GameObject.Find("PowerPer").GetComponent<Text>().color.a < 1f);
        Engine.Run(1f);
        Assert.Null(GameObject.Find("PowerPer"));
        Assert.Null(GameObject.Find("Frame"));
    }

    [Fact]
    public void EscapeClosesTheBoxOrAsksToQuit()
    {
        SecondStart();
        GameObject.Find("Arm1").SetActive(false); // the arm's own Escape handler (DrawLine.Update) quits at once
        Manager.ShowMessageBox("open");
        Program.Command("key Escape");
        // One frame lets the Escape key be read before the window state is checked.
        Engine.Step();
        Assert.False(Manager.IsWindowsShow(WindowId.MessageBox));

        Program.Command("key Escape");
        Engine.Step();
        Assert.Equal("您确定退出程序么?", Text("Message"));
        // The right button cancels the quit prompt and the left button confirms it.
        Program.Command("click Btns_RightBtn");
        Assert.False(Manager.IsWindowsShow(WindowId.MessageBox));
        Assert.False(Engine.QuitRequested);

        Program.Command("key Escape");
        Engine.Step();
        Program.Command("click Btns_LeftBtn");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ClosingTheMessageBoxHidesItAndCallsBack()
    {
        SecondStart();
        Manager.ShowMessageBox("x");
        UIBaseWindow box = Manager.GetGameWindow(WindowId.MessageBox);
        bool called = false;
        Manager.CloseMessageBox(() => called = true);
        Assert.True(box.IsHidden);
        Assert.True(called);
    }

    [Fact]
    public void UIDrawStartsWithFewerThan16Servos()
    {
        // Reaches ConfigLoader's private table by reflection so servonum can be lowered to 8 for
        // this start only.
        var table = (TextSectionLoader)typeof(ConfigLoader).GetField("table", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConfigLoader.Instance);
        table.SetIntSection("sys", "servonum", 8);
        try
        {
            Harness.Start();
            Assert.False(Harness.Logged("IndexOutOfRangeException"));
            // With 8 servos the start must not log an index error, and LeftContent ends up with
            // two children.
            Assert.Equal(2, GameObject.Find("LeftContent").transform.childCount);
        }
        finally
        {
            // Restored in finally so later tests see 16 servos even if an assertion fails.
            table.SetIntSection("sys", "servonum", 16);
        }
    }

    [Fact]
    public void MouseCoordinatesAreReadWithAPointUnderACommaLocale()
    {
        Harness.Start();
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal separator, so "600.5" must be parsed independently of
        // the current culture to give 600.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Program.Command("mouse drag 600.5 330.25");
            Engine.Step();
            Assert.Equal(new Vector3(600.5f, 330.25f, 0f), Input.mousePosition);
        }
        finally
        {
            // Put back so the changed culture does not reach other tests.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
