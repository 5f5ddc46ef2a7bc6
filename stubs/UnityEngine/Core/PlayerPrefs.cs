// Stand-in for UnityEngine.PlayerPrefs, written for this project: the values are kept in a JSON file
// (PlayerPrefs.json beside the program unless the host names another) and written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string _path;

        /// <summary>The file the values are kept in (host setting).</summary>
        public static string FilePath
        {
            get { return _path ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
            set { _path = value; _values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory and writes them
        /// on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(Values));
            File.Move(tmp, FilePath, true);
        }
    }
}
