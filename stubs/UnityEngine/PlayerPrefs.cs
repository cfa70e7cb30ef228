// Stand-in for the Unity engine's PlayerPrefs: keyed ints and strings kept in the file PlayerPrefs.txt under
// Application.persistentDataPath (read when first needed or when that path changes, written on every change).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Each call first reloads the table if Application.persistentDataPath now names another file,
    /// so changing that path switches to a separate store, and each Set or DeleteAll rewrites the
    /// whole file from the table.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        // One entry a line: the type letter (i or s), the key and the value, separated by tabs and escaped.
        static void Load()
        {
            string path = FilePath;
            if (path == loadedFrom)
            {
                return;
            }
            loadedFrom = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                if (parts[0] == "i")
                {
                    values[key] = int.Parse(value);
                }
                else
                {
                    values[key] = value;
                }
            }
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                sb.Append(pair.Value is int ? "i" : "s").Append('\t');
                sb.Append(Escape(pair.Key)).Append('\t');
                sb.Append(Escape(pair.Value.ToString())).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static bool HasKey(string key)
        {
            Load();
            return values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            values[key] = value;
            // Unity holds changes in memory until PlayerPrefs.Save or quitting, while this stub
            // rewrites the file on every call.
            Write();
        }

        public static string GetString(string key)
        {
            Load();
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetString(string key, string value)
        {
            Load();
            values[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Load();
            values.Clear();
            Write();
        }
    }
}
