using PriveRia;
using System.Collections.Generic;

public class WindowRegistry {
    public static Dictionary<WindowId, string> WindowPrefabNames =
        new Dictionary<WindowId, string> {
            {WindowId.Phase1, "UIMessageBox"}
            ,{WindowId.Phase2, "UIHome"}
            ,{WindowId.Phase3, "UIDraw"}
            ,{WindowId.Phase4, "UISetup"}
            ,{WindowId.Phase5, "UIPolicy"}
            ,
            {WindowId.Phase6, "UIBuff"}

        };
    // 资源路径

    public static string PrefabRootPath = "UIPrefab/";
}
