// A config table: a ScriptableObject whose serialized row list is read from
// Resources/<CfgSettings.cfgAssetsLoadPath>/<TypeName>.json by Peach.GetCfg, then OnCfgLoad runs.
using System;
using UnityEngine;

namespace PFramework.Cfg
{
    [Serializable]
    public abstract class CfgBase : ScriptableObject
    {
        public abstract void AddEntry(EERowData data);

        public abstract int GetEntryCount();

        /// <summary>
        /// Runs once after the rows are read.
        /// </summary>
        public virtual void OnCfgLoad()
        {
        }

        /// <summary>
        /// Replaces the localized columns with those of the table "<TypeName>_<language>".
        /// </summary>
        public virtual void SetLanguage(SystemLanguage language)
        {
        }
    }
}
