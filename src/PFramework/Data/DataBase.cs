// A save: the serialized fields of the subclass, kept as JSON in the save folder
// (Application.persistentDataPath) under the file named by DataPath. Loaded by Peach.LoadData.
using System;
using System.IO;
using UnityEngine;

namespace PFramework.Data
{
    [Serializable]
    public abstract class DataBase
    {
        /// <summary>
        /// The save's name; the file is "<DataPath>.json" in the save folder.
        /// </summary>
        public abstract string DataPath { get; }

        internal string FilePath => Path.Combine(Application.persistentDataPath, DataPath + ".json");

        /// <summary>
        /// Runs once the saved values are read (or the defaults kept when there is no save).
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        public void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonUtility.ToJson(this));
        }

        internal static T Load<T>() where T : DataBase, new()
        {
            var data = new T();
            string file = data.FilePath;
            if (File.Exists(file))
            {
                try
                {
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), data);
                }
                catch (Exception e)
                {
                    PDebug.LogWarning($"Load data {data.DataPath} failed, defaults kept: {e.Message}");
                }
            }

            data.OnLoad();
            return data;
        }
    }
}
