// Stand-in for Unity's immediate-mode GUI (plain: labels drawn in OnGUI are kept for the host to read).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>Host API: the labels drawn in the current frame's OnGUI pass.</summary>
        public static readonly List<string> Labels = new List<string>();
        public static void Label(Rect position, string text) { Labels.Add(text); }
    }
}
