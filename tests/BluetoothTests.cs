/*
 * Starts the example scene with simulated peripherals and follows its Bluetooth paths: finding and
 * connecting the arm, which device names are accepted, re-initialising, and the SensorTag demo's
 * scan list, connect, sensor enable and disable, and back navigation. Results are read from UI
 * text, from where panels sit, and from the Calls and Writes logs of the fake
 * BluetoothLEHardwareInterface. The last tests call private SensorTag helpers by reflection on the
 * script of a panel that starts inactive.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Finding and connecting the arm, and the SensorTag demo, through the example's scene.
public class BluetoothTests
{
    const string Arm = "00:15:83:00:86:01", Tag = "F0:F0:00:00:00:01", TagData = "F000AA01-0451-4000-B000-000000000000";
    /// <summary>
    /// Peripherals are written as address=name=service/characteristic pairs, and several are joined
    /// with ';' (see the scan test).
    /// </summary>
    const string SensorTag = Tag + "=SensorTag=AA00/AA01,AA00/AA02,AA10/AA11,AA10/AA12";

    static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// A panel counts as shown only while it sits under Canvas/PanelActive.
    /// </summary>
    static bool Shown(string panel) { return GameObject.Find("Canvas/PanelActive/" + panel) != null; }
    /// <summary>
    /// The 0.1 s run lets callbacks from the fake interface arrive; tests call Program.Command
    /// directly when they check the state right after a click.
    /// </summary>
    static void Click(string name) { Program.Command("click " + name); Engine.Run(0.1f); }
    static object Call(string method, params object[] args)
    {
        // Transform.Find is used because GameObject.Find does not return inactive objects, and
        // this panel may be inactive.
        CentralTISensorTagScript ti = GameObject.Find("Canvas").transform.Find("PanelInActive/PanelCentralTISensorTag").GetComponent<CentralTISensorTagScript>();
        return typeof(CentralTISensorTagScript).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ti, args);
    }

    // The scene with BLE_PERIPHERALS found before its HC-08; the UDP server is off (it writes ResText each frame).
    static void Start(string peripherals = null, float seconds = 1.5f)
    {
        Environment.SetEnvironmentVariable("BLE_PERIPHERALS", peripherals);
        // Zero seconds builds the scene without running a frame, so Network can be disabled before
        // it writes ResText.
        Harness.Start(seconds: 0);
        GameObject.Find("Network").SetActive(false);
        // The variable is cleared in finally so later tests start without these peripherals even
        // if the run throws.
        try { Engine.Run(seconds); }
        finally { Environment.SetEnvironmentVariable("BLE_PERIPHERALS", null); }
    }

    [Fact]
    public void StartFindsTheArmConnectsClearsAndLogsADisconnect()
    {
        Start();
        Assert.StartsWith(":\t蓝牙初始化成功!", Label("DebugText"));
        Assert.Contains("蓝牙连接成功!", Label("DebugText"));
        Assert.Equal("机器人连接个数：1", Label("ResText"));
        // Exactly one write follows the connect: the clear frame on FFE0/FFE1, the same bytes
        // ArmTests calls LedOff.
        BleWrite clear = BluetoothLEHardwareInterface.Writes.Single();
        Assert.Equal(new[] { Arm, "FFE0", "FFE1", "FA-AF-00-04-00-00-00-00-04-ED" }, new[] { clear.Address, clear.Service, clear.Characteristic, BitConverter.ToString(clear.Data) });
        BluetoothLEHardwareInterface.DropConnection(Arm);
        Engine.Step();
        Assert.EndsWith("蓝牙连接断开!\n", Label("DebugText"));
    }

    [Theory]
    [InlineData("HC-08", "Connect AA:01", "FFF0")]
    [InlineData("Z-ARM-01", "Connect AA:01", "FFE0")]
    [InlineData("Z-ARM-02", "Connect AA:01", "FFE0")]
    [InlineData("JDY-32-SPP", "Connect AA:01", "FFE0")]
    [InlineData("Speaker", "Connect " + Arm, "FFE0")]
    public void ArmNamesConnectAndOtherNamesScanAgain(string name, string connect, string service)
    {
        // Each row adds one peripheral ahead of the default HC-08 arm; only "Speaker" is refused,
        // so scanning goes on and the arm at the Arm address is connected instead, and only an
        // HC-08 name writes on the listed FFF0 service.
        Start("AA:01=" + name + "=FFF0/FFF1");
        Assert.Equal(connect, BluetoothLEHardwareInterface.Calls.Single(c => c.StartsWith("Connect")));
        Assert.Equal(service, BluetoothLEHardwareInterface.Writes.FirstOrDefault()?.Service);
        Assert.Equal(name == "Speaker", Label("DebugText").Contains("错误的设备，重新搜索"));
    }

    [Fact]
    public void MsgButtonInitialisesBluetoothAgain()
    {
        Start();
        Click("UIHome_MsgBtn");
        Assert.Equal(":\t蓝牙初始化成功!\n", Label("DebugText"));
        Assert.Equal(2, BluetoothLEHardwareInterface.Calls.Count(c => c == "Initialize"));
    }

    [Fact]
    public void ScanListsEachPeripheralOnceAndScanningAgainClearsTheList()
    {
        // The same SensorTag is listed twice, and 0.5 s leaves the type selection panel still
        // showing.
        Start(SensorTag + ";" + SensorTag, 0.5f);
        Assert.True(Shown("PanelTypeSelection"));
        Click("ButtonCentral");
        Click("ButtonScan");
        Transform list = GameObject.Find("PanelScrollContents").transform;
        Assert.Equal("Stop Scan", Label("ButtonScanText"));
        // The duplicate address is listed once, followed by the default HC-08 arm.
        Assert.Equal(new[] { "SensorTag", "HC-08" }, Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).Find("TextName").GetComponent<Text>().text));
        Program.Command("click ButtonScan");
        Assert.Equal("Start Scan", Label("ButtonScanText"));
        Click("ButtonScan");
        // Scanning again rebuilds the list from scratch: still two entries, not four.
        Assert.Equal(2, list.childCount);
        Assert.Equal(Tag, list.GetChild(0).Find("TextAddress").GetComponent<Text>().text);
    }

    [Fact]
    public void SensorTagPanelConnectsEnablesReadsDisablesAndGoesBack()
    {
        Start(SensorTag, 0.5f);
        BluetoothLEHardwareInterface.AddNotification(TagData, new byte[] { 0x9C, 0xFF, 0x00, 0x0C });
        BluetoothLEHardwareInterface.AddNotification("F000AA11-0451-4000-B000-000000000000", new byte[] { 10, 20, 240 });
        Click("ButtonCentral");
        Click("ButtonScan");
        Click("PeripheralButton(Clone)");
        Assert.True(Shown("PanelCentralTISensorTag"));
        Assert.Equal(Tag, Label("TextTagAddress"));
        Program.Command("click ButtonConnect");
        // Right after the click, before any step, the busy panel is up; one step later the
        // connection is made and it is gone.
        Assert.True(GameObject.Find("PanelBusy") != null);
        Engine.Step();
        Assert.Equal("Disconnect", Label("ButtonConnectText"));
        Assert.Null(GameObject.Find("PanelBusy"));
        Click("ButtonTemperature");
        Click("ButtonAccelerometer");
        BleWrite config = BluetoothLEHardwareInterface.Writes.Last();
        // Enabling the accelerometer ends with a write of C0 to its AA12 characteristic.
        Assert.Equal(new[] { Tag, "F000AA12-0451-4000-B000-000000000000", "C0" }, new[] { config.Address, config.Characteristic, BitConverter.ToString(config.Data) });
        // The accelerometer bytes 10, 20 and 240 are shown as they are; TemperatureFormulae gives
        // 24 and 26.23 for the same temperature bytes.
        Assert.Equal(new[] { "Disable", "24", "10", "20", "240" }, new[] { "ButtonTemperatureText", "TextTemperatureAmbient", "TextAccelerometerX", "TextAccelerometerY", "TextAccelerometerZ" }.Select(Label));
        Assert.Equal(26.23f, float.Parse(Label("TextTemperatureTarget")), 2);
        Click("ButtonTemperature");
        Assert.Equal(new[] { "Enable", "..." }, new[] { Label("ButtonTemperatureText"), Label("TextTemperatureTarget") });
        Assert.Contains("Unsubscribe " + Tag + " F000AA00-0451-4000-B000-000000000000 " + TagData, BluetoothLEHardwareInterface.Calls);
        Click("ButtonAccelerometer");
        Click("ButtonTagBack");
        Assert.Contains("Disconnect " + Tag, BluetoothLEHardwareInterface.Calls);
        Assert.True(Shown("PanelCentral"));
        Click("ButtonCentralBack");
        Assert.True(Shown("PanelTypeSelection"));
        // Leaving the central panel de-initialises Bluetooth as the last call and empties the scan
        // list.
        Assert.Equal("DeInitialize", BluetoothLEHardwareInterface.Calls.Last());
        Assert.Equal(0, GameObject.Find("Canvas").transform.Find("PanelInActive/PanelCentral/PanelScrollContents").childCount);
    }

    [Fact]
    public void AConnectDroppedBeforeItSucceedsLetsConnectBePressedAgain()
    {
        Start(SensorTag, 0.5f);
        Click("ButtonCentral");
        Click("ButtonScan");
        Click("PeripheralButton(Clone)");
        Program.Command("click ButtonConnect");
        // The fake interface's private static disconnectActions map is read so the tag's
        // disconnect handler can fire before the connect has succeeded.
        var drops = (System.Collections.Generic.Dictionary<string, Action<string>>)typeof(BluetoothLEHardwareInterface).GetField("disconnectActions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        drops[Tag](Tag);
        Assert.Null(GameObject.Find("PanelBusy"));
        Program.Command("click ButtonConnect");
        Assert.Equal(2, BluetoothLEHardwareInterface.Calls.Count(c => c == "Connect " + Tag));
    }

    // Each panel switch moves every panel shown (PanelTypeSelection after Start) to PanelInActive.
    [Theory]
    [InlineData("ShowHomeDebugPanel")]
    [InlineData("ShowSetupTogglePanel")]
    [InlineData("ShowNotFoundPanel")]
    [InlineData("ShowAnswerPanel")]
    [InlineData("ShowSynthesisFailedPanel")]
    [InlineData("ShowCallWavPanel")]
    [InlineData("ShowEllipsisAltPanel")]
    [InlineData("ShowUdpRunningPanel")]
    [InlineData("ShowSemicolonPanel")]
    [InlineData("ShowResourcesPanel")]
    [InlineData("ShowBackslashPairPanel")]
    [InlineData("ShowNormalWindowPanel")]
    public void PanelSwitchesShowOnlyTheGivenPanel(string method)
    {
        Start(seconds: 0.5f);
        Transform central = GameObject.Find("Canvas").transform.Find("PanelInActive/PanelCentral");
        // Each method is static, so Invoke gets null as target and the panel's Transform as the
        // sole argument.
        typeof(BLETestScript).GetMethod(method).Invoke(null, new object[] { central });
        Assert.True(Shown("PanelCentral"));
        Assert.False(Shown("PanelTypeSelection"));
    }

    [Theory]
    [InlineData(new byte[] { 0x00, 0x00, 0x00, 0x0C }, 24f, 28.80f)]
    [InlineData(new byte[] { 0x9C, 0xFF, 0x00, 0x0C }, 24f, 26.23f)]
    [InlineData(new byte[] { 0x64, 0x00, 0x00, 0x0C }, 24f, 31.32f)]
    [InlineData(new byte[] { 0x9C, 0xFF, 0x00, 0x0A }, 20f, 21.92f)]
    public void TemperatureFormulae(byte[] data, float ambient, float target)
    {
        Harness.Start(seconds: 0);
        // In these rows the ambient value depends only on the last two bytes: 00 0C gives 24 and
        // 00 0A gives 20, while the target also varies with the first two.
        Assert.Equal(ambient, (float)Call("CalculateAmbientTemperature", data));
        Assert.Equal(target, (float)Call("CalculateTargetTemperature", data, ambient), 2);
    }

    [Theory]
    [InlineData("AA01", "f000aa01-0451-4000-b000-000000000000", true)]
    [InlineData("F000AA01-0451-4000-B000-000000000000", "aa01", true)]
    [InlineData("AA01", "AA02", false)]
    [InlineData("FFE1", "0000FFE1-0000-1000-8000-00805F9B34FB", false)]
    public void UuidComparison(string a, string b, bool equal)
    {
        Harness.Start(seconds: 0);
        // A four-digit UUID matches a full F000xxxx-0451-4000-B000-000000000000 one in either
        // letter case, but not one on the 0000xxxx-0000-1000-8000-00805F9B34FB base.
        Assert.Equal(equal, (bool)Call("IsEqual", a, b));
    }
}
