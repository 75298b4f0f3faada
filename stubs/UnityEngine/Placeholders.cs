// Stand-in for Unity namespaces the scripts only import (UnityEngine.Networking, UnityEngine.SceneManagement):
// plain placeholder types so that the `using` lines compile.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
