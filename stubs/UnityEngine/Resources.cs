// Stand-in for Unity's Resources and TextAsset (plain: assets registered by the host, else files under the
// resources folder given to Engine.Reset: text-like files → TextAsset, .wav/.mp3/.ogg → AudioClip, .png/.jpg → Texture2D).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        /// <summary>
        /// Only these five count as text here, while Unity also takes extensions such as .html,
        /// .htm and .yaml.
        /// </summary>
        static readonly string[] textExt = { ".txt", ".json", ".csv", ".bytes", ".xml" };

        /// <summary>Host API: registers a prefab or asset under a Resources path (e.g. "UIPrefab/UIDraw").</summary>
        public static void Register(string path, Object asset) { registered[Normalize(path)] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var asset = Find(Normalize(path));
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static string Normalize(string path) { return path.Replace('\\', '/').Trim('/'); }

        static Object Find(string path)
        {
            if (registered.TryGetValue(path, out var reg) && reg) return reg;
            var basePath = Path.Combine(Engine.resources, path.Replace('/', Path.DirectorySeparatorChar));
            string name = Path.GetFileName(path);
            foreach (var ext in textExt)
                if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name };
            if (File.Exists(basePath + ".wav")) return AudioClip.FromWav(File.ReadAllBytes(basePath + ".wav"), name);
            foreach (var ext in new[] { ".mp3", ".ogg" })
                if (File.Exists(basePath + ext)) return AudioClip.Create(name, 44100, 1, 44100, false);
            foreach (var ext in new[] { ".png", ".jpg" })
                if (File.Exists(basePath + ext))
                {
                    var tex = new Texture2D(2, 2) { name = name };
                    tex.LoadImage(File.ReadAllBytes(basePath + ext));
                    return tex;
                }
            return null;
        }

        internal static void ResetState() { registered.Clear(); }
    }
}
