// Stand-in for the Shatalmic Bluetooth LE plugin facade (a device, plain): peripherals come from AddPeripheral and
// BLE_PERIPHERALS (found first), notification data from AddNotification and BLE_NOTIFICATIONS; every write is recorded;
// callbacks arrive through Engine.Post (next frame), in the plugin's order. A scan started again while one runs goes on
// where it was (the next peripheral to advertise); after StopScan a scan starts from the first.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class BleWrite
{
    public string Address, Service, Characteristic;
    public byte[] Data;
}

public class BluetoothDeviceScript : MonoBehaviour { }

public static class BluetoothLEHardwareInterface
{
    sealed class Peripheral { public string Address, Name; public List<KeyValuePair<string, List<string>>> Services = new List<KeyValuePair<string, List<string>>>(); }

    static readonly List<Peripheral> peripherals = new List<Peripheral>();
    static readonly List<KeyValuePair<string, byte[]>> notifications = new List<KeyValuePair<string, byte[]>>();
    static readonly Dictionary<string, Action<string>> disconnectActions = new Dictionary<string, Action<string>>();
    static bool envRead;
    static int scanId, cursor;

    /// <summary>Every WriteCharacteristic call, in order.</summary>
    public static readonly List<BleWrite> Writes = new List<BleWrite>();
    /// <summary>One line per API call, e.g. "Connect AA:BB".</summary>
    public static readonly List<string> Calls = new List<string>();

    /// <summary>Setting: a peripheral the scan finds, with its "SERVICE/CHARACTERISTIC" pairs (e.g. "FFE0/FFE1").</summary>
    public static void AddPeripheral(string address, string name, params string[] serviceSlashCharacteristic)
    {
        var p = new Peripheral { Address = address, Name = name };
        foreach (var sc in serviceSlashCharacteristic)
        {
            var parts = sc.Split('/');
            var svc = p.Services.Find(s => s.Key == parts[0]);
            if (svc.Key == null) { svc = new KeyValuePair<string, List<string>>(parts[0], new List<string>()); p.Services.Add(svc); }
            if (parts.Length > 1 && parts[1].Length > 0) svc.Value.Add(parts[1]);
        }
        peripherals.Add(p);
    }

    /// <summary>Setting: the peripheral drops the connection (the connect call's disconnect callback, next frame).</summary>
    public static void DropConnection(string address)
    {
        disconnectActions.TryGetValue(address, out var disconnect);
        disconnectActions.Remove(address);
        if (disconnect != null) Engine.Post(() => disconnect(address));
    }

    /// <summary>Setting: data sent, in order, after a subscription to that characteristic.</summary>
    public static void AddNotification(string characteristic, byte[] data) { notifications.Add(new KeyValuePair<string, byte[]>(characteristic, data)); }

    internal static void ResetState()
    {
        peripherals.Clear(); notifications.Clear(); disconnectActions.Clear(); Writes.Clear(); Calls.Clear();
        envRead = false; scanId++; cursor = 0;
    }

    static List<Peripheral> Peripherals
    {
        get
        {
            if (!envRead)
            {
                envRead = true;
                var added = new List<Peripheral>(peripherals);
                peripherals.Clear();
                // BLE_NOTIFICATIONS=CHR=HEXBYTES;CHR2=HEXBYTES
                foreach (var entry in (Environment.GetEnvironmentVariable("BLE_NOTIFICATIONS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                    AddNotification(entry.Split('=')[0], Convert.FromHexString(entry.Split('=')[1]));
                // BLE_PERIPHERALS=ADDR=NAME=SVC/CHR,SVC/CHR;ADDR2=NAME2
                var env = Environment.GetEnvironmentVariable("BLE_PERIPHERALS");
                if (!string.IsNullOrEmpty(env))
                    foreach (var entry in env.Split(';'))
                    {
                        var f = entry.Split('=');
                        if (f.Length >= 2) AddPeripheral(f[0], f[1], f.Length > 2 ? f[2].Split(',') : new string[0]);
                    }
                peripherals.AddRange(added);
            }
            return peripherals;
        }
    }

    /// <summary>
    /// This stub returns null and ignores asCentral, asPeripheral and errorAction, only posting
    /// action; the plugin instead creates and returns a BluetoothDeviceScript on a new GameObject.
    /// </summary>
    public static BluetoothDeviceScript Initialize(bool asCentral, bool asPeripheral, Action action, Action<string> errorAction)
    {
        Calls.Add("Initialize");
        if (action != null) Engine.Post(action);
        return null;
    }

    public static void DeInitialize(Action action)
    {
        Calls.Add("DeInitialize");
        scanId++;
        disconnectActions.Clear();
        if (action != null) Engine.Post(action);
    }

    /// <summary>
    /// serviceUUIDs, clearPeripheralList and recordType are ignored here: every known peripheral is
    /// reported once per scan, with a fixed RSSI of -60 and empty advertising data, whereas the
    /// plugin filters by the given services and reports the real values.
    /// </summary>
    public static void ScanForPeripheralsWithServices(string[] serviceUUIDs, Action<string, string> action,
        Action<string, string, int, byte[]> actionAdvertisingInfo = null, bool rssiOnly = false, bool clearPeripheralList = true, int recordType = 0xFF)
    {
        Calls.Add("Scan");
        int id = ++scanId;
        var found = new List<Peripheral>(Peripherals);
        int left = found.Count;
        Action report = null;
        report = () =>
        {
            if (id != scanId || left-- <= 0) return;
            var p = found[cursor++ % found.Count];
            if (!rssiOnly) action?.Invoke(p.Address, p.Name);
            actionAdvertisingInfo?.Invoke(p.Address, p.Name, -60, new byte[0]);
            Engine.Post(report);
        };
        Engine.Post(report);
    }

    public static void StopScan()
    {
        Calls.Add("StopScan");
        scanId++; cursor = 0;
    }

    public static void ConnectToPeripheral(string name, Action<string> connectAction, Action<string, string> serviceAction,
        Action<string, string, string> characteristicAction, Action<string> disconnectAction = null)
    {
        Calls.Add("Connect " + name);
        var p = Peripherals.Find(x => x.Address == name);
        if (p == null) return;
        disconnectActions[name] = disconnectAction;
        Engine.Post(() =>
        {
            connectAction?.Invoke(p.Address);
            foreach (var svc in p.Services)
            {
                serviceAction?.Invoke(p.Address, svc.Key);
                foreach (var chr in svc.Value) characteristicAction?.Invoke(p.Address, svc.Key, chr);
            }
        });
    }

    public static void DisconnectPeripheral(string name, Action<string> action)
    {
        Calls.Add("Disconnect " + name);
        disconnectActions.TryGetValue(name, out var disconnect);
        disconnectActions.Remove(name);
        Engine.Post(() =>
        {
            action?.Invoke(name);
            disconnect?.Invoke(name);
        });
    }

    public static void WriteCharacteristic(string name, string service, string characteristic, byte[] data, int length, bool withResponse, Action<string> action)
    {
        // Nothing is sent here, unlike the plugin, which writes to the connected device: the first
        // length bytes, clamped between 0 and the data's size, are copied into Writes and Calls,
        // and action gets only the characteristic.
        int n = Math.Max(0, Math.Min(length, data == null ? 0 : data.Length));
        var copy = new byte[n];
        if (n > 0) Array.Copy(data, copy, n);
        Writes.Add(new BleWrite { Address = name, Service = service, Characteristic = characteristic, Data = copy });
        Calls.Add("Write " + name + " " + service + " " + characteristic + " " + BitConverter.ToString(copy));
        if (action != null) Engine.Post(() => action(characteristic));
    }

    public static void SubscribeCharacteristicWithDeviceAddress(string name, string service, string characteristic,
        Action<string, string> notificationAction, Action<string, string, byte[]> action)
    {
        Calls.Add("Subscribe " + name + " " + service + " " + characteristic);
        var data = notifications.FindAll(n => n.Key == characteristic);
        Engine.Post(() =>
        {
            notificationAction?.Invoke(name, characteristic);
            foreach (var d in data) action?.Invoke(name, characteristic, d.Value);
        });
    }

    public static void UnSubscribeCharacteristic(string name, string service, string characteristic, Action<string> action)
    {
        Calls.Add("Unsubscribe " + name + " " + service + " " + characteristic);
        if (action != null) Engine.Post(() => action(characteristic));
    }

    public static void Log(string message) { Debug.Log(message); }
}
