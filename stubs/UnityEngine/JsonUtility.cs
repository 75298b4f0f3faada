// Stand-in for Unity's JsonUtility (plain: public fields and [SerializeField] ones, skipping [NonSerialized];
// numbers, bools, strings, enums as ints, arrays/List<T>, nested [Serializable] classes and structs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // A type derived from UnityEngine.Object is still created here, while Unity's FromJson
            // refuses such types and leaves them to FromJsonOverwrite.
            var obj = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            using (var doc = Parse(json)) return Fill(obj, doc.RootElement);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            using (var doc = Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        static JsonDocument Parse(string json)
        {
            try { return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        // ---- fields ----
        static List<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            var list = new List<FieldInfo>();
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Supported(f.FieldType, true))
                        list.Add(f);
            return list;
        }

        static bool Leaf(Type t) { return t.IsPrimitive || t == typeof(string) || t.IsEnum; }
        static bool Nested(Type t)
        {
            // Fields holding UnityEngine.Object references are left out of the JSON entirely in
            // this stub, while Unity's JsonUtility writes them as an object carrying an instance
            // id.
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer) return false;
            if (t.IsValueType) return Nullable.GetUnderlyingType(t) == null && !t.IsPrimitive;
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
        }
        static Type ElementType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }
        static bool Supported(Type t, bool allowCollection)
        {
            if (Leaf(t) || Nested(t)) return true;
            var e = ElementType(t);
            return allowCollection && e != null && Supported(e, false);
        }

        // ---- writing ----
        static void Newline(StringBuilder sb, bool pretty, int depth) { if (pretty) sb.Append('\n').Append(' ', depth * 4); }

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (var f in Fields(obj.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                Newline(sb, pretty, depth + 1);
                WriteString(sb, f.Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
            }
            if (!first) Newline(sb, pretty, depth);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int depth)
        {
            if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float) || t == typeof(double))
            {
                string s = t == typeof(float) ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : ((double)v).ToString("R", CultureInfo.InvariantCulture);
                if (s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0) s += ".0";
                sb.Append(s);
                return;
            }
            if (t == typeof(char)) { sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture)); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            var elem = ElementType(t);
            if (elem != null)
            {
                sb.Append('[');
                int n = 0;
                if (v != null)
                    foreach (var e in (IEnumerable)v)
                    {
                        if (n++ > 0) sb.Append(',');
                        Newline(sb, pretty, depth + 1);
                        WriteValue(sb, e, elem, pretty, depth + 1);
                    }
                if (n > 0) Newline(sb, pretty, depth);
                sb.Append(']');
                return;
            }
            WriteObject(sb, v ?? Activator.CreateInstance(t, true), pretty, depth);
        }

        static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(JsonSerializer.Serialize(s, Plain));
        }

        // ---- reading ----
        static object Fill(object obj, JsonElement e)
        {
            // A root that is not a JSON object, such as an array, leaves obj unchanged here,
            // whereas Unity's JsonUtility throws an ArgumentException for it.
            if (e.ValueKind != JsonValueKind.Object) return obj;
            foreach (var f in Fields(obj.GetType()))
            {
                if (!e.TryGetProperty(f.Name, out var p)) continue;
                if (TryRead(p, f.FieldType, f.GetValue(obj), out var v)) f.SetValue(obj, v);
            }
            return obj;
        }

        static bool TryRead(JsonElement p, Type t, object existing, out object value)
        {
            value = null;
            try
            {
                if (t == typeof(string))
                {
                    if (p.ValueKind == JsonValueKind.String) value = p.GetString();
                    else if (p.ValueKind == JsonValueKind.Number || p.ValueKind == JsonValueKind.True || p.ValueKind == JsonValueKind.False) value = p.GetRawText();
                    else return false;
                    return true;
                }
                if (t == typeof(bool))
                {
                    if (p.ValueKind == JsonValueKind.True || p.ValueKind == JsonValueKind.False) { value = p.GetBoolean(); return true; }
                    if (p.ValueKind == JsonValueKind.Number) { value = p.GetDouble() != 0; return true; }
                    return false;
                }
                if (t.IsEnum || t.IsPrimitive)
                {
                    string raw = p.ValueKind == JsonValueKind.Number ? p.GetRawText() : p.ValueKind == JsonValueKind.String ? p.GetString() : null;
                    if (raw == null) return false;
                    if (t.IsEnum)
                    {
                        value = long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? Enum.ToObject(t, l) : Enum.Parse(t, raw, true);
                        return true;
                    }
                    double d = double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
                    if (t == typeof(float)) value = (float)d;
                    else if (t == typeof(double)) value = d;
                    else if (t == typeof(char)) value = (char)(int)d;
                    else value = Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                    return true;
                }
                var elem = ElementType(t);
                if (elem != null)
                {
                    if (p.ValueKind != JsonValueKind.Array) return false;
                    var items = new List<object>();
                    foreach (var item in p.EnumerateArray())
                        items.Add(TryRead(item, elem, null, out var iv) ? iv : (elem.IsValueType ? Activator.CreateInstance(elem) : null));
                    if (t.IsArray)
                    {
                        var arr = Array.CreateInstance(elem, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        value = arr;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (var i in items) list.Add(i);
                        value = list;
                    }
                    return true;
                }
                if (p.ValueKind != JsonValueKind.Object) return false;
                value = Fill(existing ?? Activator.CreateInstance(t, true), p);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException || ex is InvalidCastException)
            {
                return false;
            }
        }
    }
}
