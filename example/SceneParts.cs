// The helpers' part of the scene: ShowFPS (its label is in GUI.Labels), GameMonoHelper,
// and rotation with its three points (it prints their joint angle each frame).
using PriveRia;
using UnityEngine;

public static partial class Scene
{
    static partial void BuildParts(GameObject game)
    {
        game.AddComponent<ShowFPS>();
        new GameObject("GameMonoHelper").AddComponent<GameMonoHelper>();

        GameObject joint = new GameObject("Rotation");
        joint.SetActive(false);
        rotation angle = joint.AddComponent<rotation>();
        angle.JointPoint = joint.transform;
        angle.FirstEnd = Child(joint, "FirstEnd").transform;
        angle.FirstEnd.localPosition = new Vector3(0f, 1f, 0f);
        angle.SecondEnd = Child(joint, "SecondEnd").transform;
        angle.SecondEnd.localPosition = new Vector3(1f, 1f, 0f);
        joint.SetActive(true);
    }
}
