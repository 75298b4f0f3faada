// Stand-in for Unity's PlayerPrefs (plain: a text file PlayerPrefs.txt under persistentDataPath,
// one "key<TAB>type<TAB>value" line per entry, loaded lazily and written through on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<string, string>> prefs;
        /// <summary>
        /// Calls on any thread take this lock, whereas Unity's PlayerPrefs throws when used off the
        /// main thread.
        /// </summary>
        static readonly object gate = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, KeyValuePair<string, string>> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, KeyValuePair<string, string>>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        var p = line.Split('\t');
                        if (p.Length >= 3) prefs[Unescape(p[0])] = new KeyValuePair<string, string>(p[1], Unescape(p[2]));
                    }
                return prefs;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, string type, string value)
        {
            // Each set rewrites the file at once, where Unity holds changes in memory until Save
            // or a normal quit.
            lock (gate) { Prefs[key] = new KeyValuePair<string, string>(type, value); Save(); }
        }

        static string Get(string key, string type)
        {
            lock (gate) return Prefs.TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            var v = Get(key, "int");
            return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            var v = Get(key, "float");
            return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Prefs.Remove(key)) Save(); } }
        public static void DeleteAll() { lock (gate) { Prefs.Clear(); Save(); } }

        public static void Save()
        {
            lock (gate)
            {
                var sb = new StringBuilder();
                foreach (var kv in Prefs) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
            }
        }

        internal static void ResetState() { lock (gate) prefs = null; }
    }
}
