using System;
using UnityEngine;
using PriveRia;

public class WindowData {
    public bool IsConnected;
    public WindowLayer ConfigData;
    public BackMode Connection;
    public RecycleMode Buffer;
}
