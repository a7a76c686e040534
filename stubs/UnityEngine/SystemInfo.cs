// Stand-in for Unity's UnityEngine.SystemInfo: deviceUniqueIdentifier, an id generated once and kept in
// "device_id.txt" in Application.persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device_id.txt");
                if (File.Exists(file))
                {
                    string kept = File.ReadAllText(file).Trim();
                    if (kept.Length > 0)
                    {
                        return kept;
                    }
                }
                // Without the file a fresh id is made; Unity's id needs no file.
                string id = Guid.NewGuid().ToString("N");
                File.WriteAllText(file, id);
                return id;
            }
        }
    }
}
