// The network part of the scene: the UDP server's object; its announcements go to this machine only.
using UnityEngine;

public static partial class Scene
{
    static partial void BuildNetwork()
    {
        new GameObject("Network").AddComponent<UDPServer>().broadcastAddress = "127.0.0.1";
    }
}
