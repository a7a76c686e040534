// The framework's facade: config tables, saves, resources, pages, scenes, events, timers, audio
// and the SDK bridge.
using System;
using System.Collections.Generic;
using PFramework.Cfg;
using PFramework.Data;
using PFramework.Event;
using PFramework.Extensions;
using PFramework.Page;
using PFramework.SdkBridge;
using UniRx.Async;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PFramework
{
    public static class Peach
    {
        private static readonly Dictionary<Type, CfgBase> _cfgs = new Dictionary<Type, CfgBase>();

        public static PageManager PageMgr => PageManager.Instance;

        public static SdkBridgeManager SdkMgr => SdkBridgeManager.Instance;

        /// <summary>
        /// The table T, read once from Resources "<cfgAssetsLoadPath>/<T's name>" and kept; null
        /// (with a warning) when there is no such table.
        /// </summary>
        public static T GetCfg<T>() where T : CfgBase
        {
            if (_cfgs.TryGetValue(typeof(T), out var loaded))
            {
                return (T)loaded;
            }

            string path = SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + typeof(T).Name;
            var cfg = Resources.Load<T>(path);
            if (cfg == null)
            {
                PDebug.LogWarning("Load Cfg Asset Error " + path);
                return null;
            }

            cfg.OnCfgLoad();
            _cfgs[typeof(T)] = cfg;
            return cfg;
        }

        /// <summary>
        /// A new T filled from its save (defaults when there is none), after its OnLoad.
        /// </summary>
        public static T LoadData<T>() where T : DataBase, new()
        {
            return DataBase.Load<T>();
        }

        public static T LoadSync<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        public static async UniTask<T> LoadAsync<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        /// <summary>
        /// Loads the asset and hands it to callback (loading is done at once here).
        /// </summary>
        public static void LoadAsync<T>(string path, Action<T> callback) where T : UnityEngine.Object
        {
            T asset = Resources.Load<T>(path);
            callback?.Invoke(asset);
        }

        /// <summary>
        /// Opens the page prefab at path with args (see PageManager); completes with the page, or
        /// null when it could not be opened.
        /// </summary>
        public static async UniTask<PageBase> OpenPageAsync(string path, params object[] args)
        {
            return OpenPage(path, args);
        }

        public static async UniTask<T> OpenPageAsync<T>(string path, params object[] args) where T : PageBase
        {
            return OpenPage(path, args) as T;
        }

        /// <summary>
        /// Opens a page without waiting for it.
        /// </summary>
        public static void OpenPageAsyncForget(string path, params object[] args)
        {
            OpenPage(path, args);
        }

        /// <summary>
        /// Most callers do not await the opening, so a failure is logged here and gives null.
        /// </summary>
        private static PageBase OpenPage(string path, object[] args)
        {
            try
            {
                return PageManager.Instance.OpenPage(path, args);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Closes the open pages, then loads the scene.
        /// </summary>
        public static async UniTask LoadSceneAsync(string sceneName)
        {
            PageManager.Instance.CloseAll();
            var operation = SceneManager.LoadSceneAsync(sceneName);
            if (operation != null && !operation.isDone)
            {
                await UniTask.WaitUntil(() => operation.isDone);
            }
        }

        /// <summary>
        /// handler runs on each PublishEvent(eventName). It is dropped when its owner is destroyed
        /// (or its page closed): owner if given, else the Unity object the handler belongs to.
        /// </summary>
        public static void RegisterEvent(string eventName, Action<EventArguments> handler, object owner = null)
        {
            EventCenter.Register(eventName, handler, owner);
        }

        public static void UnregisterEvent(string eventName, Action<EventArguments> handler)
        {
            EventCenter.Unregister(eventName, handler);
        }

        /// <summary>
        /// Calls the event's handlers now, each with the args as EventArguments.
        /// </summary>
        public static void PublishEvent(string eventName, params object[] args)
        {
            EventCenter.Publish(eventName, args);
        }

        /// <summary>
        /// Calls action every `interval` seconds of game time, the first time one interval from
        /// now, `times` times in all (-1: no end); the int passed is the count of calls so far,
        /// from 1. It stops when the object action belongs to is destroyed (or its page closed).
        /// </summary>
        public static void Interval(float interval, Action<int> action, int times = -1)
        {
            Interval(interval, interval, action, times);
        }

        /// <summary>
        /// As Interval(interval, action, times), the first call `delay` seconds from now.
        /// </summary>
        public static void Interval(float delay, float interval, Action<int> action, int times = -1)
        {
            if (action == null)
            {
                return;
            }

            FrameTimer.Start(delay, interval, times, action, ObjectLifetime.OwnerOf(action));
        }

        /// <summary>
        /// Calls action once, `seconds` of game time from now, unless the object it belongs to is
        /// destroyed (or its page closed) first.
        /// </summary>
        public static void Delay(float seconds, Action action)
        {
            if (action == null)
            {
                return;
            }

            FrameTimer.Start(seconds, 0f, 1, _ => action(), ObjectLifetime.OwnerOf(action));
        }

        /// <summary>
        /// There is no sound device: the clip is loaded and its playing logged.
        /// </summary>
        public static void PlayMusic(string path, bool loop = true)
        {
            if (Resources.Load<AudioClip>(path) != null)
            {
                PDebug.Log($"[Audio] music {path}{(loop ? " (loop)" : "")}");
            }
        }

        /// <summary>
        /// There is no sound device: the clip is loaded and its playing logged.
        /// </summary>
        public static void PlaySound(string path)
        {
            if (Resources.Load<AudioClip>(path) != null)
            {
                PDebug.Log($"[Audio] sound {path}");
            }
        }
    }
}
