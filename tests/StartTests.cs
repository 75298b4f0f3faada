/*
 * Checks startup as a whole. The drawing window must be shown after the first frames. A refusing
 * backend must quit the app and set a PlayerPrefs flag, so that the next start on the same data
 * quits at once. An unreachable backend must only log the HTTP error.
 */
using PriveRia;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void UIDrawIsShownAfterTheFirstFrames()
    {
        Harness.Start();
        Assert.True(UIManager.GetInstance().IsWindowsShow(WindowId.Draw));
        Assert.NotNull(GameObject.Find("UIDraw(Clone)"));
    }

    [Fact]
    public void RefusingBackendQuitsAndTheNextStartQuitsAtOnce()
    {
        int port = Harness.FreePort();
        var server = StandInServers.Start("backend", port);
        try
        {
            string data = Harness.Start(backend: "http://127.0.0.1:" + port + "/");
            Assert.True(Engine.QuitRequested);
            // The flag is keyed by the version code that version.txt gives record 1.
            Assert.Equal(1, PlayerPrefs.GetInt("20210315"));

            Harness.Start(data, seconds: 0.02f);
            Assert.True(Engine.QuitRequested);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void WithoutBackendTheRequestFailsAndTheAppKeepsRunning()
    {
        Harness.Start();
        Assert.True(Harness.Logged("HTTP Post发生错误"));
        Assert.False(Engine.QuitRequested);
    }
}
