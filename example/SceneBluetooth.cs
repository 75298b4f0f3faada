// The SensorTag Bluetooth demo's part of the scene: Canvas (BLETestScript, BusyScript) holding PanelActive (the panel
// shown) and the inactive PanelInActive with the type selection, the central panel (CentralScript, its scroll contents
// and peripheral button prefab) and the TI SensorTag panel. Buttons are wired as the Unity scene's OnClick lists were.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void BuildBluetoothDemo()
    {
        GameObject canvas = new GameObject("Canvas");
        BusyScript busy = canvas.AddComponent<BusyScript>();
        busy.PanelBusy = Child(canvas, "PanelBusy");
        BLETestScript test = canvas.AddComponent<BLETestScript>();
        test.PanelActive = Child(canvas, "PanelActive").transform;
        test.PanelInActive = Child(canvas, "PanelInActive").transform;
        // PanelInActive is switched off at once, so the type selection, central and SensorTag
        // panels made under it all start hidden.
        test.PanelInActive.gameObject.SetActive(false);
        GameObject selection = Child(test.PanelInActive.gameObject, "PanelTypeSelection");
        test.PanelTypeSelection = selection.transform;

        GameObject panel = Child(test.PanelInActive.gameObject, "PanelCentral");
        CentralScript central = panel.AddComponent<CentralScript>();
        central.PanelTypeSelection = selection.transform;
        // The Central button shows the central panel through BLETestScript.Show, then calls
        // Initialize on its CentralScript.
        DemoButton(selection, "ButtonCentral", () => { BLETestScript.Show(panel.transform); central.Initialize(); }, "Central");
        // DemoButton returns the label, so CentralScript holds the scan button's Text, which
        // starts as "Start Scan".
        central.TextScanButton = DemoButton(panel, "ButtonScan", central.OnScan, "Start Scan");
        DemoButton(panel, "ButtonCentralBack", central.OnBack, "Back");
        central.PanelScrollContents = Child(panel, "PanelScrollContents").transform;

        // The peripheral button prefab is created detached, so it stays out of the scene; its
        // Button's click calls the script's OnPeripheralClick, which reads TextName.
        GameObject prefab = GameObject.CreateDetached("PeripheralButton");
        CentralPeripheralButtonScript button = prefab.AddComponent<CentralPeripheralButtonScript>();
        prefab.AddComponent<Button>().onClick.AddListener(button.OnPeripheralClick);
        button.TextName = Add<Text>(prefab, "TextName");
        button.TextAddress = Add<Text>(prefab, "TextAddress");
        central.CentralPeripheralButtonPrefab = prefab;

        GameObject tag = Child(test.PanelInActive.gameObject, "PanelCentralTISensorTag");
        CentralTISensorTagScript ti = tag.AddComponent<CentralTISensorTagScript>();
        // The two panels refer to each other: the central panel gets the SensorTag script, and the
        // SensorTag panel gets the central panel's transform.
        central.PanelCentralTISensorTag = ti;
        ti.PanelCentral = panel.transform;
        ti.Name = Add<Text>(tag, "TextTagName");
        ti.Address = Add<Text>(tag, "TextTagAddress");
        ti.TextConnectButton = DemoButton(tag, "ButtonConnect", ti.OnConnect, "Connect");
        DemoButton(tag, "ButtonTagBack", ti.OnBack, "Back");
        ti.PanelTemperature = Child(tag, "PanelTemperature");
        // The temperature panel starts hidden; its Enable label is kept in TextTemperatureEnable
        // alongside the ambient and target readouts.
        ti.PanelTemperature.SetActive(false);
        ti.TextTemperatureEnable = DemoButton(ti.PanelTemperature, "ButtonTemperature", ti.OnTemperatureEnable, "Enable");
        ti.TextTemperatureAmbient = Add<Text>(ti.PanelTemperature, "TextTemperatureAmbient");
        ti.TextTemperatureTarget = Add<Text>(ti.PanelTemperature, "TextTemperatureTarget");
        ti.PanelAccelerometer = Child(tag, "PanelAccelerometer");
        // The accelerometer panel likewise starts hidden, with one readout for each axis.
        ti.PanelAccelerometer.SetActive(false);
        ti.TextAccelerometerEnable = DemoButton(ti.PanelAccelerometer, "ButtonAccelerometer", ti.OnAccelerometerEnable, "Enable");
        ti.TextAccelerometerX = Add<Text>(ti.PanelAccelerometer, "TextAccelerometerX");
        ti.TextAccelerometerY = Add<Text>(ti.PanelAccelerometer, "TextAccelerometerY");
        ti.TextAccelerometerZ = Add<Text>(ti.PanelAccelerometer, "TextAccelerometerZ");
    }

    // A button calling click, with its label (NAME + "Text").
    static Text DemoButton(GameObject panel, string name, UnityAction click, string label)
    {
        // Adds a Button child named name, adds click to its onClick and gives it a Text child
        // named name plus "Text" that holds label; the Text is returned because callers store
        // labels rather than buttons.
        Button button = Add<Button>(panel, name);
        button.onClick.AddListener(click);
        Text text = Add<Text>(button.gameObject, name + "Text");
        text.text = label;
        return text;
    }
}
