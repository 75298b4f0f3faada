/*
 * Keeps a static map from window ids to prefab names plus a static prefab root path string.
 */
using PriveRia;
using System.Collections.Generic;

public class WindowRegistry {
    /// <summary>
    /// Indexing an id that is not listed throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<WindowId, string> WindowPrefabNames =
        new Dictionary<WindowId, string> {
            {WindowId.MessageBox, "UIMessageBox"}
            ,{WindowId.Home, "UIHome"}
            ,{WindowId.Draw, "UIDraw"}
            ,{WindowId.Setup, "UISetup"}
            ,{WindowId.Policy, "UIPolicy"}
            ,
            {WindowId.Buff, "UIBuff"}

        };
    // 资源路径

    public static string PrefabRootPath = "UIPrefab/";
}
