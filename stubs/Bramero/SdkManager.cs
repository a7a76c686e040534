// Stand-in for the Bramero SDK's Bramero.Sdk.SdkManager: its analytics calls write each event
// (name and value) to the console log.
using UnityEngine;

namespace Bramero.Sdk
{
    public class SdkManager
    {
        public static readonly SdkManager INSTANCE = new SdkManager();

        public void LogGameAnalyticEvent(string eventName)
        {
            Debug.Log("[Bramero GA] " + eventName);
        }

        public void LogFireBaseEvent(string eventName, string jsonKeyValuePaires)
        {
            Debug.Log("[Bramero Firebase] " + eventName + " " + jsonKeyValuePaires);
        }

        public void LogAppsFlyerEvent(string eventName, string jsonKeyValuePaires)
        {
            Debug.Log("[Bramero AppsFlyer] " + eventName + " " + jsonKeyValuePaires);
        }
    }
}
