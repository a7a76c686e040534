// Framework settings: one shared instance per settings type.
using System;
using System.Collections.Generic;

namespace PFramework.Cfg
{
    public abstract class SettingsBase
    {
        /// <summary>
        /// Holds one instance per settings type, keyed by the exact type asked for, so every caller
        /// shares it.
        /// </summary>
        private static readonly Dictionary<Type, SettingsBase> _settings = new Dictionary<Type, SettingsBase>();

        public static T GetSettings<T>() where T : SettingsBase, new()
        {
            // The first call for a type creates it with its field defaults (CfgSettings gives
            // "Cfg"); later calls return that same object.
            if (!_settings.TryGetValue(typeof(T), out var settings))
            {
                settings = new T();
                _settings.Add(typeof(T), settings);
            }

            return (T)settings;
        }
    }
}
