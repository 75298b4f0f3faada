/*
 * Shows the drawing window at start, hashes the joined physical addresses of every network
 * interface, and sends the hash with a version string to a remote endpoint. The response either
 * stores a device id and token, or, on return code 0, records a flag and quits. Each frame Escape
 * is handled: an open message box is hidden first, the side-line window may ask to confirm
 * quitting, and other windows are hidden.
 */
using UnityEngine;

using PriveRia;
using System.Net.NetworkInformation;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Built in Start before RegisterDevice hashes it; it starts null and each interface's address
    /// text is appended in enumeration order.
    /// </summary>
    string macAddress;

    #region 点击事件

    private static void OnQuitConfirmed(GameObject go)
    {
        Debug.Log("Message Box click YES.");

        UIManager.GetInstance().CloseMessageBox(null);
        Application.Quit();
    }

    private static void OnQuitCancelled(GameObject go)
    {
        Debug.Log("Message Box click NO.");

        UIManager.GetInstance().CloseMessageBox(null);
    }

    #endregion

    void Start()
    {
        UIManager.GetInstance().ShowWindow(WindowId.Draw, null);
        NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface networkInterface in allNetworkInterfaces)
        {
            macAddress += networkInterface.GetPhysicalAddress();

        }
       RegisterDevice();
    }

    #region 
    private void RegisterDevice()
    {
        // A stored value of 1, written by OnDeviceRegistered, asks the application to quit before
        // any request is sent.
        if (PlayerPrefs.GetInt("20210315") == 1)
        {
            Application.Quit();
        }
        DeviceInfo myd = new DeviceInfo();
        myd.macid = ApiClient2.GetInstance().Md5Hex(macAddress);
        myd.version = "20210315";
        print(myd.macid);
        // OnDeviceRegistered runs with the parsed response when the coroutine's request completes.
        StartCoroutine(ApiClient2.GetInstance().StreamRequest(Code.Code3, myd, new PayloadHandler(OnDeviceRegistered), string.Empty));
    }

    private void OnDeviceRegistered(JsonNode data)
    {
        // Return code 0 writes the flag, so the next launch asks to quit in RegisterDevice.
        if (data["ReturnCode"].AsInt == 0)
        {
            PlayerPrefs.SetInt("20210315", 1);
            Application.Quit();
        }

        string deviceid = (string)data["Data"]["deviceid"];
        Debug.Log("<<<<<<<<<<<RecvDevice==" + deviceid);
        // Only a non-empty value other than the text "Null" updates the config's device id and the
        // client's key from the response token.
        if (deviceid != string.Empty && deviceid != "Null" && deviceid != null)
        {
            Debug.Log("<<<<<<<<name=" + deviceid);
            ConfigManager.GetLiveInstance().Config.DeviceId = deviceid;
            ApiClient2.GetInstance().enckey = (string)data["Data"]["token"];
        }
        else
        {
            print(data["Message"]);
            return;
        }
    }
    #endregion

    private void Update()
    {
        HandleEscapeKey();
    }

    private void HandleEscapeKey()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            var curWindow = UIManager.GetInstance().GetCurWindows();
            Debug.Log(curWindow.name);
            Debug.Log(UIBaseWindow.myLastWindowID);
            if (GameObject.Find("UIMessageBox(Clone)"))
            {
                UIManager.GetInstance().HideWindow(WindowId.MessageBox, null);
                return;
            }
            if (curWindow.name == "UISideLine(Clone)")
            {
                var sideLine = GameObject.Find("UISideLine(Clone)");
                if (GameObject.Find("UIMessageBox(Clone)"))
                {
                    UIManager.GetInstance().HideWindow(WindowId.MessageBox, null);
                    return;
                }
                // sideLine is looked up by the same name as curWindow, so the quit prompt appears
                // only when that object is not in the scene.
                if (sideLine == null)
                {
                    UIManager.GetInstance().ShowMessageBox("您确定退出程序么?", "确定", OnQuitConfirmed, "取消", OnQuitCancelled);
                }
                else
                {
                    curWindow.OnUIHide();
                }


            }
            else
            {
                // When the current window's object is gone, the last active child of the normal
                // root is hidden instead; i > 1 skips children 0 and 1, so with 5 children only
                // indexes 4, 3 and 2 are checked.
                if (GameObject.Find(curWindow.name) == null)
                {
                    var uiRoot = UIManager.GetInstance().UINormalWindowRoot;
                    if (uiRoot)
                    {
                        for (int i = uiRoot.childCount - 1; i > 1; i--)
                        {

                            var obj = uiRoot.GetChild(i).gameObject;
                            if (obj && obj.activeSelf)
                            {
                                curWindow = obj.GetComponent<UIBaseWindow>();

                                break;
                            }
                        }
                    }
                }
                curWindow.OnUIHide();
            }
        }
    }
}
