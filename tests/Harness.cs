/*
 * Builds the example scene for a test in its own temporary data folder, with backend and AI URLs
 * defaulting to a loopback port where nothing listens, runs it briefly and returns the folder so a
 * later Start can reuse it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene in a fresh data folder; the servers' URLs point at 127.0.0.1.
public static class Harness
{
    public const string Nowhere = "http://127.0.0.1:1/";

    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "robotarm-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Start(string data = null, string backend = Nowhere, string ai = Nowhere, float seconds = 0.5f)
    {
        data = data ?? NewData();
        Engine.EchoToConsole = false;
        Scene.Build(data, backend, ai);
        Engine.Run(seconds);
        return data;
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static bool Logged(string text)
    {
        return Engine.Logs.Any(line => line.Contains(text));
    }
}
