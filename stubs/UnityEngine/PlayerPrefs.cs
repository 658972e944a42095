// Stand-in for the Unity engine's PlayerPrefs: kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        }

        static Store s_store;
        static string s_loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        /// <summary>The store of the current persistentDataPath, read from its file on first use.</summary>
        static Store Current
        {
            get
            {
                string path = FilePath;
                if (s_store == null || s_loadedFrom != path)
                {
                    s_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                    s_loadedFrom = path;
                }
                return s_store;
            }
        }

        public static void Save()
        {
            Store store = Current;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Current.Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Current.Ints[key] = value;
            // Every Set writes the whole file at once. Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return Current.Floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Current.Floats[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Current.Ints.ContainsKey(key) || Current.Floats.ContainsKey(key);
        }
    }
}
