// The arm part of the scene: ArmObject (ArmManager), Arm1 (DrawLine with its line prefab, IK target and joints),
// RawImage (the LineRenderer LineDrawer clones for saved lines), the paper with the camera above it and the arm's Bluetooth peripheral.
// FinalIK's CCDIK turns the joints toward the target; two links of 1.6 reach the paper (1.8 < z < 3) with the servo angles
// inside DrawLine's armKind 2 clamps.
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void BuildArm(GameObject game)
    {
        game.AddComponent<VoiceManager>();
        BluetoothLEHardwareInterface.AddPeripheral("00:15:83:00:86:01", "HC-08", "FFE0/FFE1");

        new GameObject("ArmObject").AddComponent<ArmManager>();

        GameObject paper = new GameObject("Paper");
        paper.layer = LayerMask.NameToLayer("paper");
        paper.AddComponent<Collider>();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 1.5f, 2.4f);
        new GameObject("RawImage").AddComponent<LineRenderer>();

        GameObject line = GameObject.CreateDetached("Line");
        line.AddComponent<LineRenderer>();

        GameObject arm = new GameObject("Arm1");
        arm.SetActive(false);
        DrawLine draw = arm.AddComponent<DrawLine>();
        draw.armKind = 2;
        draw.target = line;
        draw.runObj = Child(arm, "Target");
        draw.runObj.transform.position = new Vector3(0f, 0.3f, 2.3f);
        draw.arm1 = Child(arm, "Joint1");
        draw.arm2 = Child(draw.arm1, "Joint2");
        draw.arm3 = Child(draw.arm2, "Joint3");
        CCDIK ik = draw.arm1.AddComponent<CCDIK>();
        ik.target = draw.runObj.transform;
        ik.upperLength = 1.6f;
        ik.lowerLength = 1.6f;
        draw.debug = Add<Text>(arm, "DebugText");
        arm.SetActive(true);
    }
}
