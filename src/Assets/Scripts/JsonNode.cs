/*
 * Parses JSON text into a tree of nodes and writes it back out as compact text, indented text or a
 * tagged binary form. Parse walks the string with one shared position: ParseValue recurses into
 * objects and arrays, and ParseString reads quoted text. Numbers, true and false are handed to
 * value leaves as their source text; the base As properties parse that text only when read. The
 * base node answers every read with defaults, so lookups on missing keys chain without throwing
 * and end in a node that compares == null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

// SimpleJSON's JSONNode: the base node. ValueNode is the string leaf (JSONData);
// arrays, objects and the null/missing node are the nested classes below.
public class JsonNode
{
    public JsonNode()
    {
    }

    /// <summary>
    /// Base index writes do nothing, so obj["a"]["b"] = x when "a" is missing writes into a fresh
    /// JsonNull and is lost; each read returns a new JsonNull.
    /// </summary>
    public virtual JsonNode this[int index] { get { return new JsonNull(); } set { } }

    public virtual JsonNode this[string key] { get { return new JsonNull(); } set { } }

    public virtual string Text { get { return ""; } set { } }

    public virtual int Count { get { return 0; } }

    public virtual void SetBaseText(string value)
    {
    }

    public virtual void SetDisplayText(string value)
    {
    }

    public virtual void WriteTaggedAll(BinaryWriter writer)
    {
    }

    public virtual string FormatQuoted(string prefix)
    {
        return ToString();
    }

    public override string ToString()
    {
        return "";
    }

    public virtual int AsInt
    {
        // NumberStyles.Integer takes "12" as 12, but "12.5", "1e3" and values beyond the int range
        // fail and give 0.
        get { int v; return int.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
        set { Text = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual float AsFloat
    {
        // Invariant culture means "1.5" reads as 1.5 while "1,5" fails and gives 0; exponents such
        // as "1e3" give 1000.
        get { float v; return float.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
        set { Text = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual double AsDouble
    {
        get { double v; return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
        set { Text = value.ToString(CultureInfo.InvariantCulture); }
    }

    public virtual bool AsBool
    {
        // bool.TryParse ignores case and surrounding white space, so "True" is true, while "1" or
        // "yes" give false.
        get { bool v; return bool.TryParse(Text, out v) && v; }
        set { Text = value ? "true" : "false"; }
    }

    public static implicit operator JsonNode(string s)
    {
        return new ValueNode(s);
    }

    public static implicit operator string(JsonNode d)
    {
        // Arrays, objects and JsonNull keep the base Text, so they convert to "" here; only a null
        // reference gives null.
        return (d == null) ? null : d.Text;
    }

    // SimpleJSON semantics: a missing key (or a JSON null) compares equal to null.
    public static bool operator ==(JsonNode a, object b)
    {
        // The `is null` pattern tests skip this overload and so avoid recursion. Apart from the
        // null case, equality is reference identity: two leaves with the same text are not ==, nor
        // are two JsonNull instances.
        if (ReferenceEquals(a, b)) return true;
        return (a is null && b is JsonNull) || (b is null && a is JsonNull);
    }

    public static bool operator !=(JsonNode a, object b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        // Forwards to ==, so a JsonNull Equals(null) is true; the hash stays reference-based to
        // match.
        return this == obj;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public static string Escape(string text)
    {
        StringBuilder sb = new StringBuilder();
        // A null string escapes to "".
        foreach (char c in text ?? "")
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '"': sb.Append("\\\""); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }

    // Returns null for empty input; throws on malformed JSON.
    public static JsonNode Parse(string json)
    {
        if (json == null) return null;
        int pos = 0;
        SkipSpace(json, ref pos);
        // Empty or white-space-only input also gives a null reference, not a JsonNull.
        if (pos >= json.Length) return null;
        JsonNode node = ParseValue(json, ref pos);
        SkipSpace(json, ref pos);
        // Text after the first value throws, e.g. "1 2" fails at position 2.
        if (pos < json.Length) throw Fail("unexpected text after the value", pos);
        return node;
    }

    private static Exception Fail(string what, int pos)
    {
        return new Exception("JSON Parse: " + what + " at " + pos);
    }

    /// <summary>
    /// Also skips NUL and the byte order mark, so text read from a file that starts with a BOM
    /// still parses.
    /// </summary>
    private static void SkipSpace(string s, ref int pos)
    {
        while (pos < s.Length && (char.IsWhiteSpace(s[pos]) || s[pos] == '\0' || s[pos] == '\uFEFF')) pos++;
    }

    private static JsonNode ParseValue(string s, ref int pos)
    {
        SkipSpace(s, ref pos);
        if (pos >= s.Length) throw Fail("unexpected end", pos);
        char c = s[pos];
        if (c == '{')
        {
            JsonObject obj = new JsonObject();
            pos++;
            SkipSpace(s, ref pos);
            if (pos < s.Length && s[pos] == '}') { pos++; return obj; }
            while (true)
            {
                SkipSpace(s, ref pos);
                // Keys must be quoted; a trailing comma, as in {"a":1,}, reaches here at '}' and
                // throws.
                if (pos >= s.Length || s[pos] != '"') throw Fail("expected a key", pos);
                string key = ParseString(s, ref pos);
                SkipSpace(s, ref pos);
                if (pos >= s.Length || s[pos] != ':') throw Fail("expected ':'", pos);
                pos++;
                // A repeated key replaces the earlier value through the dictionary indexer, so the
                // last one wins.
                obj[key] = ParseValue(s, ref pos);
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                if (pos < s.Length && s[pos] == '}') { pos++; return obj; }
                throw Fail("expected ',' or '}'", pos);
            }
        }
        if (c == '[')
        {
            JsonArray arr = new JsonArray();
            pos++;
            SkipSpace(s, ref pos);
            if (pos < s.Length && s[pos] == ']') { pos++; return arr; }
            while (true)
            {
                // A trailing comma, as in [1,], makes this call meet ']' and throw.
                arr.Items.Add(ParseValue(s, ref pos));
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                if (pos < s.Length && s[pos] == ']') { pos++; return arr; }
                throw Fail("expected ',' or ']'", pos);
            }
        }
        if (c == '"') return new ValueNode(ParseString(s, ref pos));
        // Numbers and bare words are read as one run of letters, digits, '-', '+' and '.', so
        // "truex" is a single word and fails.
        int start = pos;
        while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '-' || s[pos] == '+' || s[pos] == '.')) pos++;
        string word = s.Substring(start, pos - start);
        // Literals are case-sensitive: "True" and "NULL" throw.
        if (word == "true" || word == "false") return new ValueNode(word);
        if (word == "null") return new JsonNull();
        double d;
        // The word must start with '-' or a digit, hold only digits, signs, '.', 'e' or 'E' once
        // trimmed, and parse as a double: "-1.5e3" passes and is kept as "-1.5e3", while "0x1F"
        // trims to "x1F" and fails.
        if (word.Length > 0 && (word[0] == '-' || char.IsDigit(word[0])) && word.Trim("0123456789+-.eE".ToCharArray()).Length == 0
            && double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            return new ValueNode(word);
        // The position reported is the start of the word; when the word is empty, the offending
        // character itself (such as ']') is quoted.
        throw Fail("unexpected '" + (word.Length > 0 ? word : c.ToString()) + "'", start);
    }

    private static string ParseString(string s, ref int pos)
    {
        StringBuilder sb = new StringBuilder();
        // Steps past the opening quote, which the caller has already checked.
        pos++;
        while (pos < s.Length)
        {
            char c = s[pos++];
            if (c == '"') return sb.ToString();
            // Unescaped control characters and line breaks inside a string are accepted as they
            // are.
            if (c != '\\') { sb.Append(c); continue; }
            // A backslash as the last character ends the loop and reports an unterminated string.
            if (pos >= s.Length) break;
            char e = s[pos++];
            switch (e)
            {
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    int code;
                    if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        throw Fail("bad \\u escape", pos);
                    sb.Append((char)code);
                    pos += 4;
                    break;
                // Any other escaped character stands for itself: \" gives ", \\ gives \, \/ gives
                // /, and \q gives q.
                default: sb.Append(e); break;
            }
        }
        throw Fail("unterminated string", pos);
    }

    private sealed class JsonArray : JsonNode
    {
        public readonly List<JsonNode> Items = new List<JsonNode>();

        public override JsonNode this[int index]
        {
            get { return (index >= 0 && index < Items.Count) ? Items[index] : new JsonNull(); }
            // Writing outside the range, -1 included, appends: arr[-1] = x adds x at the end.
            set { if (index >= 0 && index < Items.Count) Items[index] = value; else Items.Add(value); }
        }

        public override int Count { get { return Items.Count; } }

        public override void WriteTaggedAll(BinaryWriter writer)
        {
            // Tag byte 1, then the count as a four-byte little-endian Int32 from BinaryWriter,
            // then each child in its own form.
            writer.Write((byte)1);
            writer.Write(Items.Count);
            foreach (JsonNode n in Items) n.WriteTaggedAll(writer);
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (JsonNode n in Items) parts.Add(n.ToString());
            return "[" + string.Join(",", parts) + "]";
        }

        public override string FormatQuoted(string prefix)
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < Items.Count; i++)
                sb.Append(i > 0 ? ", " : " ").Append("\n" + prefix + "   ").Append(Items[i].FormatQuoted(prefix + "   "));
            return sb.Append("\n" + prefix + "]").ToString();
        }
    }

    private sealed class JsonObject : JsonNode
    {
        private readonly Dictionary<string, JsonNode> items = new Dictionary<string, JsonNode>();

        public override JsonNode this[string key]
        {
            get { JsonNode n; return (key != null && items.TryGetValue(key, out n)) ? n : new JsonNull(); }
            // A null key is stored under "", while reading a null key gives JsonNull.
            set { items[key ?? ""] = value; }
        }

        /// <summary>
        /// With no setter here, the base's empty setter applies, so obj[0] = x is ignored.
        /// </summary>
        public override JsonNode this[int index]
        {
            get
            {
                if (index < 0 || index >= items.Count) return new JsonNull();
                // Walks the values in the dictionary's enumeration order, counting index down to
                // the match, so each call is linear in the member count.
                foreach (JsonNode n in items.Values) if (index-- == 0) return n;
                return new JsonNull();
            }
        }

        public override int Count { get { return items.Count; } }

        public override void WriteTaggedAll(BinaryWriter writer)
        {
            // Tag byte 2, the count, then each key as a BinaryWriter length-prefixed string
            // followed by its value; a JsonNull value writes no bytes, since it keeps the base
            // method.
            writer.Write((byte)2);
            writer.Write(items.Count);
            foreach (KeyValuePair<string, JsonNode> kv in items)
            {
                writer.Write(kv.Key);
                kv.Value.WriteTaggedAll(writer);
            }
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, JsonNode> kv in items) parts.Add("\"" + Escape(kv.Key) + "\":" + kv.Value.ToString());
            return "{" + string.Join(",", parts) + "}";
        }

        public override string FormatQuoted(string prefix)
        {
            StringBuilder sb = new StringBuilder("{");
            int i = 0;
            foreach (KeyValuePair<string, JsonNode> kv in items)
                sb.Append(i++ > 0 ? ", " : " ").Append("\n" + prefix + "   ").Append("\"" + Escape(kv.Key) + "\" : ").Append(kv.Value.FormatQuoted(prefix + "   "));
            return sb.Append("\n" + prefix + "}").ToString();
        }
    }

    // A missing key / index, or a JSON null: compares == null, reads as null/0/false.
    private sealed class JsonNull : JsonNode
    {
        public override string ToString()
        {
            // The base FormatQuoted calls ToString, so indented output shows "null" too.
            return "null";
        }
    }
}
