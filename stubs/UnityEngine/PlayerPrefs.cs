// Stand-in for the Unity engine's saved preferences and JSON: kept in a plain text file, so that
// saves survive a restart. PLAYERPREFS_FILE sets the file's path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

        // One "key<TAB>value" a line, with backslash, tab and newline escaped.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string[] kv in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(kv => kv.Length == 2))
                        values[Unescape(kv[0])] = Unescape(kv[1]);
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Value[1] == 't' ? "\t" : m.Value[1] == 'n' ? "\n" : m.Value.Substring(1)); }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or quit.
            File.WriteAllLines(FilePath, values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FilePath);
        }
    }

    /// <summary>Public fields, as Unity writes them.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are serialized too here, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
