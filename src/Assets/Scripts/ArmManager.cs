/*
 * Broadcasts one command to the scene objects named Arm1, Arm2 and Arm3, so that a single caller
 * (such as a UI event) can drive all three arms at once. Each public method finds each arm by name
 * with GameObject.Find and forwards the call with SendMessage, using its own method name and any
 * argument unchanged. An arm that is not found is skipped without error. Calls run synchronously
 * in the order Arm1, Arm2, Arm3.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 机械臂辅助类，把一个机械臂的属性拷贝到其他机械臂（这些机械臂需取用这个脚本）
/// </summary>
public class ArmManager : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    /// <summary>
    /// SendMessage calls every method of that name on the arm's components; with the default
    /// options, Unity logs an error if none of them has it.
    /// </summary>
    public void SaveLinePos()
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("SaveLinePos");
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("SaveLinePos");
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("SaveLinePos");
        }
    }

    /// <summary>
    /// The int is passed through unchanged to every arm that is found.
    /// </summary>
    public void SetDrawKind(int _kind)
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("SetDrawKind", _kind);
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("SetDrawKind", _kind);
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("SetDrawKind", _kind);
        }
    }

    public void DoClear()
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("DoClear");
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("DoClear");
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("DoClear");
        }
    }

    /// <summary>
    /// The path is passed as given, without any check, so each arm reads and parses the same file
    /// itself.
    /// </summary>
    public void LoadGcodeFile(string _strPath)
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("LoadGcodeFile", _strPath);
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("LoadGcodeFile", _strPath);
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("LoadGcodeFile", _strPath);
        }
    }

    /// <summary>
    /// All three arms are told to run within the same call, one after another.
    /// </summary>
    public void DoRun()
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("DoRun");
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("DoRun");
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("DoRun");
        }
    }

    /// <summary>
    /// Each arm found is asked to set up Bluetooth on its own.
    /// </summary>
    public void InitBluetooth()
    {
        GameObject obj = GameObject.Find("Arm1");
        if ((obj != null))
        {
            obj.SendMessage("InitBluetooth");
        }
        obj = GameObject.Find("Arm2");
        if ((obj != null))
        {
            obj.SendMessage("InitBluetooth");
        }
        obj = GameObject.Find("Arm3");
        if ((obj != null))
        {
            obj.SendMessage("InitBluetooth");
        }
    }
}
