// Stand-in for Unity's UnityEngine.Resources: loads by path from the Resources folder beside the program.
// GameObject: "<path>.prefab.json" built into an asset hierarchy (PrefabLoader.cs); ScriptableObject: "<path>.json"
// through JsonUtility; TextAsset: "<path>.json" or ".txt"; Sprite, Texture2D, AudioClip, SpriteAtlas: a blank
// placeholder named after the path's last part. Loaded assets are kept and handed out again.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // Loads at once and returns a request already done, whereas Unity's LoadAsync
            // completes over later frames.
            return new ResourceRequest(Load<T>(path));
        }

        static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            path = path.Replace('\\', '/').Trim('/');
            if (s_Cache.TryGetValue((path, type), out Object cached) && cached != null)
            {
                return cached;
            }
            Object asset = Build(path, type);
            if (asset != null)
            {
                s_Cache[(path, type)] = asset;
            }
            return asset;
        }

        static Object Build(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            string lastPart = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadPrefab(path);
                return type == typeof(GameObject) ? prefab : prefab?.GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file + ".json"))
                {
                    Debug.LogWarning("Resources: no table " + path + ".json");
                    return null;
                }
                if (type.IsAbstract)
                {
                    return null;
                }
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), so);
                so.name = lastPart;
                return so;
            }
            if (type == typeof(TextAsset))
            {
                foreach (string extension in new[] { ".json", ".txt" })
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(File.ReadAllText(file + extension)) { name = lastPart };
                    }
                }
                Debug.LogWarning("Resources: no text " + path);
                return null;
            }
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip) || type == typeof(SpriteAtlas))
            {
                var placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = lastPart;
                return placeholder;
            }
            Debug.LogWarning("Resources: cannot load " + type.Name + " from " + path);
            return null;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
            isDone = true;
        }

        public Object asset { get; }
    }
}
