// Part of the Unity engine stand-in (working replacement): PlayerPrefs kept in playerprefs.json in the data folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        // key -> (type letter i/f/s, invariant text)
        static readonly Dictionary<string, KeyValuePair<char, string>> s_Values = new Dictionary<string, KeyValuePair<char, string>>();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// When the data path is empty there is no file, so Save and Load do nothing and values
        /// last only while the program runs, unlike Unity, which keeps them in a store of its own
        /// on every platform.
        /// </summary>
        static string FilePath { get { return Engine.s_DataPath.Length > 0 ? Path.Combine(Engine.s_DataPath, "playerprefs.json") : null; } }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(Inv)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", Inv)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            KeyValuePair<char, string> v;
            return s_Values.TryGetValue(key, out v) && v.Key == 'i' ? int.Parse(v.Value, Inv) : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            KeyValuePair<char, string> v;
            return s_Values.TryGetValue(key, out v) && v.Key == 'f' ? float.Parse(v.Value, Inv) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            KeyValuePair<char, string> v;
            return s_Values.TryGetValue(key, out v) && v.Key == 's' ? v.Value : defaultValue;
        }

        static void Set(string key, char type, string text)
        {
            s_Values[key] = new KeyValuePair<char, string>(type, text);
            // Every Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        // The file is a JSON array of [type, key, value] string triples.
        public static void Save()
        {
            string path = FilePath;
            if (path == null) return;
            var sb = new StringBuilder("[\n");
            bool first = true;
            foreach (var kv in s_Values)
            {
                if (!first) sb.Append(",\n");
                first = false;
                sb.Append("  [").Append(Quote(kv.Value.Key.ToString())).Append(", ").Append(Quote(kv.Key)).Append(", ").Append(Quote(kv.Value.Value)).Append(']');
            }
            sb.Append("\n]\n");
            File.WriteAllText(path, sb.ToString());
        }

        internal static void Load()
        {
            s_Values.Clear();
            string path = FilePath;
            if (path == null || !File.Exists(path)) return;
            var strings = new List<string>();
            string text = File.ReadAllText(path);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '"') continue;
                var sb = new StringBuilder();
                for (i++; i < text.Length && text[i] != '"'; i++)
                {
                    char c = text[i];
                    if (c == '\\' && i + 1 < text.Length)
                    {
                        c = text[++i];
                        if (c == 'n') c = '\n';
                        else if (c == 'r') c = '\r';
                        else if (c == 't') c = '\t';
                        else if (c == 'u' && i + 4 < text.Length) { c = (char)int.Parse(text.Substring(i + 1, 4), NumberStyles.HexNumber); i += 4; }
                    }
                    sb.Append(c);
                }
                strings.Add(sb.ToString());
            }
            for (int i = 0; i + 2 < strings.Count; i += 3)
                if (strings[i].Length == 1) s_Values[strings[i + 1]] = new KeyValuePair<char, string>(strings[i][0], strings[i + 2]);
        }

        static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\n");
                else if (c == '\r') sb.Append("\\r");
                else if (c == '\t') sb.Append("\\t");
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }
}
