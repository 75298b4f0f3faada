/*
 * Static Unity helpers. They compute layout offsets from the static reference size and the Android
 * activity's native display height, toggle and relayer GameObject trees, look up children by name
 * depth-first, and delete folders under the persistent data path. Callers set ReferenceWidth and
 * ReferenceHeight before using the offset methods.
 */
using UnityEngine;

public class LayoutHelper
{
    /// <summary>
    /// Both reference values default to 0, so offsets computed before assignment divide 0 by 0 and
    /// come out NaN.
    /// </summary>
    public static float ReferenceHeight;
    public static float ReferenceWidth;

    public static int ReadNativeAudioVolume()
    {
        // The 20 is overwritten by the activity's GetAudioVolume result, so it is never returned.
        int result = 20;
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        result = activity.Call<int>("GetAudioVolume");
        return result;
    }

    public static int ReadNativeDisplayHeight()
    {
        // The Screen.height value is replaced by the activity's GetDisplayHeight result before
        // returning.
        int result = Screen.height;
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        result = activity.Call<int>("GetDisplayHeight");
        return result;
    }

    public static float ComputeOffsetWithDisplayHeight()
    {
        float screenRatio = Screen.height / (float)Screen.width;
        float referenceRatio = ReferenceWidth / ReferenceHeight;
        // A positive difference means Unity's screen is taller than the native height: 2340
        // against 2200 adds 140 to the offset.
        int heightDifference = Screen.height - ReadNativeDisplayHeight();
        // The screen ratio is height over width, but the reference ratio is width over height.
        // With a 1080 by 1920 reference and a 1080 by 2340 screen, the scale is about 2.1667 /
        // 0.5625 ≈ 3.85.
        return ReferenceWidth - ReferenceWidth * (screenRatio / referenceRatio) + heightDifference;
    }

    public static float ComputeScaledOffsetMinus200()
    {
        float screenRatio = Screen.height / (float)Screen.width;
        float referenceRatio = ReferenceWidth / ReferenceHeight;
        float scale = screenRatio / referenceRatio;
        int heightDifference = Screen.height - ReadNativeDisplayHeight();
        // Unlike the method above, this one subtracts the height difference rather than adding it.
        return ReferenceWidth * scale - 200f - heightDifference;
    }

    public static float ComputeScaledOffsetMinus1520()
    {
        float screenRatio = Screen.height / (float)Screen.width;
        float referenceRatio = ReferenceWidth / ReferenceHeight;
        float scale = screenRatio / referenceRatio;
        int heightDifference = Screen.height - ReadNativeDisplayHeight();
        return ReferenceWidth * scale - 1520f - heightDifference;
    }

    /// <summary>
    /// An out-of-range activeIndex, such as -1, deactivates every entry. Null entries are skipped.
    /// </summary>
    public static void SetOnlyIndexActive(GameObject[] objects, int activeIndex)
    {
        for (int i = 0; i < objects.Length; ++i)
        {
            SetActiveIfNotNull(objects[i], i == activeIndex);
        }
    }

    public static void SetAllActive(GameObject[] objects, bool active)
    {
        for (int i = 0; i < objects.Length; ++i)
        {
            SetActiveIfNotNull(objects[i], active);
        }
    }

    public static void SetActiveIfNotNull(GameObject target, bool active)
    {
        if (target != null)
        {
            target.SetActive(active);
        }
    }

    public static void SetLayerRecursive(Transform root, int layer)
    {
        // The tree is walked depth-first from the root, and every descendant receives the same
        // layer.
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; ++i)
        {
            Transform child = root.GetChild(i);
            child.gameObject.layer = layer;
            SetLayerRecursive(child, layer);
        }
    }

    public static void AttachChildResetAndSyncLayerRecursive(Transform parent, Transform child)
    {
        // Assigning parent this way keeps the world transform, so the local values are then reset
        // to sit exactly on the parent.
        child.parent = parent;
        child.localScale = Vector3.one;
        child.localPosition = Vector3.zero;
        child.localEulerAngles = Vector3.zero;
        // The child subtree takes the parent's layer, so layer-based cameras and raycasts treat it
        // like the parent.
        SetLayerRecursive(child, parent.gameObject.layer);
    }

    public static T FindComponentByName<T>(GameObject root, string name) where T : Component
    {
        Transform found = FindComponentByName(root, name);
        // Returns null both when no match is found and when the match lacks a T component.
        if (found)
        {
            return found.gameObject.GetComponent<T>();
        }
        return null;
    }

    public static Transform FindComponentByName(GameObject root, string name)
    {
        Transform found = null;
        // Transform.Find checks direct children (or a slash path) first. Only if that fails does
        // the search recurse into each child in order, returning the first hit.
        found = root.transform.Find(name);
        if (found == null)
        {
            foreach (Transform child in root.transform)
            {
                found = FindComponentByName(child.gameObject, name);
                if (found != null)
                    return found;
            }
        }
        return found;
    }

    public static void ClearCaptureFolders()
    {
        // Each folder sits under Application.persistentDataPath. DeleteFolder ignores any that
        // don't exist.
        System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(Application.persistentDataPath + "/ScreenShot");
        DeleteFolder(folder);
        folder = new System.IO.DirectoryInfo(Application.persistentDataPath + "/course");
        DeleteFolder(folder);
        folder = new System.IO.DirectoryInfo(Application.persistentDataPath + "/AR");
        DeleteFolder(folder);
        folder = null;
    }

    public static void ClearArFolder()
    {
        System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(Application.persistentDataPath + "/AR");
        DeleteFolder(folder);
        folder = null;
    }

    private static void DeleteFolder(System.IO.DirectoryInfo folder)
    {
        if (folder == null || !folder.Exists)
        {
            return;
        }
        // Subfolders and files are removed first because DirectoryInfo.Delete() without the
        // recursive flag fails on a non-empty folder.
        System.IO.DirectoryInfo[] subFolders = folder.GetDirectories();
        if (subFolders != null)
        {
            for (int j = 0; j < subFolders.Length; ++j)
            {
                if (subFolders[j] != null)
                {
                    DeleteFolder(subFolders[j]);
                }
            }
            subFolders = null;
        }
        System.IO.FileInfo[] files = folder.GetFiles();
        if (files != null)
        {
            for (int j = 0; j < files.Length; j++)
            {
                if (files[j] != null)
                {
                    Debug.Log("删除文件:" + files[j].FullName + "__over");
                    files[j].Delete();
                    files[j] = null;
                }
            }
            files = null;
        }
        Debug.Log("删除文件夹:" + folder.FullName + "__over");
        folder.Delete();
    }
}
