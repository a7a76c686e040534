// Stand-in for the Arrow SDK's analytics (ArrowSDK.INSTANCE.stats): writes each event, its key and
// its argument JSON, to the console log.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

namespace Arrow
{
    public class StatsController
    {
        public void LogEvent(string key, string json)
        {
            Write("LogEvent", key, json);
        }

        public void LogAFEvent(string key, Dictionary<string, object> values = null)
        {
            Write("LogAFEvent", key, values == null ? "" : JsonConvert.SerializeObject(values));
        }

        public void LogGADesignEvent(string key, float? value = null)
        {
            Write("LogGADesignEvent", key, value?.ToString(CultureInfo.InvariantCulture) ?? "");
        }

        /// <summary>
        /// The argument is a string, sent as it is, or a dictionary, sent as JSON.
        /// </summary>
        public void LogUMEvent(string key, object value = null)
        {
            Write("LogUMEvent", key, value == null || value is string ? value as string ?? "" : JsonConvert.SerializeObject(value));
        }

        private static void Write(string kind, string key, string json)
        {
            Debug.Log($"[ArrowSDK stats] {kind} {key} {json}");
        }
    }
}
