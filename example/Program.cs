// The start: builds the scene, runs the frame loop and takes typed commands on stdin, printing the log.
//   dotnet run --project example [-- --data DIR --backend URL --ai URL]
using System;
using System.Globalization;
using System.IO;
using PriveRia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Count of BluetoothLEHardwareInterface.Calls entries that "ble" has already printed, so each
    /// "ble" prints only the newer calls: with 3 printed and 5 recorded, it prints entries 3 and 4.
    /// </summary>
    static int bleShown;

    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "robotarm-example");
        string backend = "http://127.0.0.1:8090/";
        string ai = "http://127.0.0.1:8091/";
        // Reads flag and value pairs; the i + 1 bound ignores a trailing flag with no value, an
        // unknown flag is skipped together with the word after it, and a repeated flag keeps its
        // last value.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            if (args[i] == "--backend") backend = args[i + 1];
            if (args[i] == "--ai") ai = args[i + 1];
        }
        Directory.CreateDirectory(data);
        Scene.Build(data, backend, ai);
        // Runs the engine for 0.5 before the first command, the same call that "wait 0.5" makes.
        Engine.Run(0.5f);
        Command("windows");
        string line;
        // Ends on a quit request, at the end of standard input, or when Command returns false.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so a command script with comments
            // can be piped in.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Command(line)) break;
            Engine.Step();
        }
        Engine.Shutdown();
        return 0;
    }

    // One typed command; false ends the program.
    public static bool Command(string line)
    {
        // At most three parts, so the rest keeps its spaces: "type InputField_Find hello world"
        // gives verb "type", name "InputField_Find" and rest "hello world".
        string[] parts = line.Split(new[] { ' ' }, 3);
        string verb = parts[0];
        string name = parts.Length > 1 ? parts[1] : "";
        string rest = parts.Length > 2 ? parts[2] : "";
        GameObject go = name.Length > 0 ? GameObject.Find(name) : null;
        switch (verb)
        {
            case "quit":
                Application.Quit();
                return false;
            case "wait":
                // The seconds come in the name slot and are parsed with the invariant culture, so
                // "0.5" reads the same on every locale.
                Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
                return true;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
                return true;
            case "mouse":
                string[] xy = rest.Split(' ');
                Vector3 pos = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                // "mouse drag X Y" only moves the pointer; any other name sets button 0, pressed
                // only for "down", so "mouse up 10 20" releases it at (10, 20, 0).
                if (name == "drag") Input.MoveMouse(pos);
                else Input.SetMouse(0, name == "down", pos);
                return true;
            case "windows":
                foreach (var window in WindowRegistry.WindowPrefabNames)
                {
                    if (UIManager.GetInstance().IsWindowsShow(window.Key)) Console.WriteLine("window shown: " + window.Value);
                }
                return true;
            case "show":
                foreach (var window in WindowRegistry.WindowPrefabNames)
                {
                    // Matches either the prefab name or the key's enum name, and shows every entry
                    // that matches.
                    if (window.Value == name || window.Key.ToString() == name) UIManager.GetInstance().ShowWindow(window.Key);
                }
                return true;
            case "ble":
                string[] calls = BluetoothLEHardwareInterface.Calls.ToArray();
                for (int i = bleShown; i < calls.Length; i++) Console.WriteLine(calls[i]);
                bleShown = calls.Length;
                return true;
            case "lines":
                foreach (LineRenderer drawn in LineDrawer.GetInstance().GetAllLines())
                {
                    // The bool test skips destroyed renderers as well as null ones, and lines
                    // without points print nothing.
                    if (!drawn || drawn.positionCount == 0) continue;
                    string points = "";
                    for (int i = 0; i < drawn.positionCount; i++)
                    {
                        Vector3 p = drawn.GetPosition(i);
                        points += string.Format(CultureInfo.InvariantCulture, " ({0:F3}, {1:F3}, {2:F3})", p.x, p.y, p.z);
                    }
                    Console.WriteLine(drawn.gameObject.name + " " + drawn.positionCount + ":" + points);
                }
                return true;
        }
        // Every other verb needs an object, so an unknown verb whose name matches nothing reports
        // the missing object, not the unknown command.
        if (go == null)
        {
            Console.WriteLine("no active object named " + name);
            return true;
        }
        switch (verb)
        {
            case "click":
            case "toggle":
                EventSystem.Click(go);
                break;
            case "press":
                EventSystem.PointerDown(go);
                break;
            case "release":
                EventSystem.PointerUp(go);
                break;
            case "type":
                go.GetComponent<InputField>().text = rest;
                break;
            case "text":
                Text label = go.GetComponent<Text>();
                InputField field = go.GetComponent<InputField>();
                // Prefers a Text component, then an InputField's text, and otherwise prints (no
                // Text).
                Console.WriteLine(name + ": " + (label != null ? label.text : field != null ? field.text : "(no Text)"));
                break;
            default:
                Console.WriteLine("unknown command " + verb);
                break;
        }
        return true;
    }
}
