using System;
using UnityEngine;
using PriveRia;

public class DeviceState {
    public bool IsConnected;
    public Tier ConfigData;
    public Kind Connection;
    public Choice Buffer;
}
