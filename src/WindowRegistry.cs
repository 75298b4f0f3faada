using PriveRia;
using System.Collections.Generic;

public class WindowRegistry {
    public static Dictionary<Phase, string> WindowPrefabNames =
        new Dictionary<Phase, string> {
            {Phase.Phase1, "UIMessageBox"}
            ,{Phase.Phase2, "UIHome"}
            ,{Phase.Phase3, "UIDraw"}
            ,{Phase.Phase4, "UISetup"}
            ,{Phase.Phase5, "UIPolicy"}
            ,
            {Phase.Phase6, "UIBuff"}

        };
    // 资源路径

    public static string PrefabRootPath = "UIPrefab/";
}
