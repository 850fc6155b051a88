// Stand-in for the Unity engine (no Unity on these machines): PlayerPrefs kept in a plain text file.
// The file holds one entry a line: key<TAB>int|string<TAB>value. In keys and string values a backslash,
// tab, newline and carriage return are written \\, \t, \n and \r. The file is read on first use and
// written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> entries;

        // Setting the path reloads the values from that file.
        public static string path
        {
            get => filePath;
            set
            {
                filePath = value;
                Load();
            }
        }

        static Dictionary<string, object> Entries
        {
            get
            {
                if (entries == null)
                    Load();

                return entries;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Entries.TryGetValue(key, out object stored) && stored is int number ? number : defaultValue;

        public static void SetInt(string key, int value) => Entries[key] = value;

        public static string GetString(string key, string defaultValue) =>
            Entries.TryGetValue(key, out object stored) && stored is string text ? text : defaultValue;

        public static void SetString(string key, string value) => Entries[key] = value;

        public static bool HasKey(string key) => Entries.ContainsKey(key);

        /// <summary>
        /// Only this call writes the file, whereas Unity also writes its prefs on its own when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            var file = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in Entries)
            {
                file.Append(Escape(entry.Key)).Append('\t');
                if (entry.Value is int number)
                    file.Append("int\t").Append(number.ToString(CultureInfo.InvariantCulture));
                else
                    file.Append("string\t").Append(Escape((string)entry.Value));
                file.Append('\n');
            }
            File.WriteAllText(filePath, file.ToString());
        }

        static void Load()
        {
            entries = new Dictionary<string, object>();
            if (!File.Exists(filePath))
                return;

            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;

                string key = Unescape(parts[0]);
                if (parts[1] == "int" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
                    entries[key] = number;
                else if (parts[1] == "string")
                    entries[key] = Unescape(parts[2]);
            }
        }

        static string Escape(string text) =>
            text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i++;
                    c = text[i] switch { 't' => '\t', 'n' => '\n', 'r' => '\r', char other => other };
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
