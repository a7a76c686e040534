/*
 * Forwards only error-level and higher log entries to analytics through the shared SDK manager;
 * Close does nothing.
 */
using Newtonsoft.Json;

namespace Bramero.Sdk
{
    public class NativeCrossLogOutput : ILogOutput
    {
        public void Close()
        {
        }

        public void Log(BrameroLog.LogData logData)
        {
            if (logData.Level >= BrameroLog.LogLevel.ERROR)
            {
                SdkManager.INSTANCE.LogGameAnalyticEvent("LogError:" + logData.Log);

                // Firebase and AppsFlyer receive one JSON object with "log" and "track" keys; game
                // analytics gets the message only, inside the event name.
                var dictionary = new System.Collections.Generic.Dictionary<string, string>();
                dictionary.Add("log", logData.Log);
                dictionary.Add("track", logData.Track);
                var jsonStr = JsonConvert.SerializeObject(dictionary);
                SdkManager.INSTANCE.LogFireBaseEvent("LogError", jsonStr);
                SdkManager.INSTANCE.LogAppsFlyerEvent("LogError", jsonStr);
            }
        }
    }
}
