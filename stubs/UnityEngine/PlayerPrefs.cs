// Stand-in for Unity's UnityEngine.PlayerPrefs: string keys kept in "PlayerPrefs.json" in
// Application.persistentDataPath, read on every call and written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : null;
            return values ?? new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
