// A table of localized columns ("<TypeName>_<language>"), applied to its table by SetLanguage.
using System;

namespace PFramework.Cfg
{
    [Serializable]
    public abstract class LocalizationCfgBase : CfgBase
    {
    }
}
