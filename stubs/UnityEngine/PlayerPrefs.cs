// Stands in for the Unity engine's PlayerPrefs: values kept in memory, loaded on first access from
// `playerprefs.txt` under Application.persistentDataPath and written back there by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool loaded;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (!loaded) Load();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        /// A key stored as another type reads as the default, as in the engine.
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty;
        }

        /// Clears every value in memory (the file changes at the next Save).
        public static void DeleteAll()
        {
            values.Clear();
            loaded = true;
        }

        /// Writes every value to the file: one "type key value" a line, key and value escaped.
        public static void Save()
        {
            // Unity also writes its preferences to disk when the application quits; this stub
            // writes the file only here, so values set without a call to Save are not read back by
            // a later run.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append(' ').Append(Escape(kv.Key)).Append(' ').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static void Load()
        {
            loaded = true;
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace(" ", "\\s").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 's' ? ' ' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
