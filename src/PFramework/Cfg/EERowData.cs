// One row of a config table.
using System;

namespace PFramework.Cfg
{
    [Serializable]
    public abstract class EERowData
    {
        /// <summary>
        /// Runs for each row when its table has loaded.
        /// </summary>
        public virtual void OnEntryLoad()
        {
        }
    }
}
