// Stand-in for the game engine's PlayerPrefs: keys and values kept in a plain file, written on
// each set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>Where the values are kept; tests point it at a temporary file.</summary>
        public static string Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AutoChess", "PlayerPrefs.txt");

        static Dictionary<string, string> Load()
        {
            if (!File.Exists(Path))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(Path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> values = Load();
            values[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static string GetString(string key) => Load().TryGetValue(key, out string value) ? value : "";

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        public static void SetString(string key, string value) => Set(key, value);

        public static void SetInt(string key, int value) => Set(key, value.ToString());
    }
}
