// Stand-in for the Unity engine's PlayerPrefs: small typed key/value settings kept in
// PlayerPrefs.json under Application.persistentDataPath (read on first use, written by Save).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        /// <summary>The file the settings are kept in.</summary>
        public static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store()
                        : new Store();
                }
                return store;
            }
        }

        // A key holds one value of one type: setting it drops a value of another type.
        private static void Forget(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static bool HasKey(string key) =>
            Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);

        public static int GetInt(string key) => Data.Ints.TryGetValue(key, out int v) ? v : 0;

        public static float GetFloat(string key) => Data.Floats.TryGetValue(key, out float v) ? v : 0f;

        public static string GetString(string key) => Data.Strings.TryGetValue(key, out string v) ? v : "";

        public static void SetInt(string key, int value) { Forget(key); Data.Ints[key] = value; }

        public static void SetFloat(string key, float value) { Forget(key); Data.Floats[key] = value; }

        public static void SetString(string key, string value) { Forget(key); Data.Strings[key] = value; }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}
