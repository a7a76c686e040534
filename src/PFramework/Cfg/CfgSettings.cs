// Where the config tables are: the Resources folder holding "<TypeName>.json" per table.
namespace PFramework.Cfg
{
    public class CfgSettings : SettingsBase
    {
        public string cfgAssetsLoadPath = "Cfg";
    }
}
