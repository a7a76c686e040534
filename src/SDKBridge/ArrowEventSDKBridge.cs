/*
 * Routes analytics events from EventBaseBridge to the Arrow SDK stats API, with one override per
 * channel. The overrides reshape the payload object into the form each channel call takes: JSON
 * text, a dictionary, a float value or a plain string. ObjToDic does the dictionary conversion for
 * the AF and UM channels.
 */
using Arrow;
using PFramework.SdkBridge;
using System.Collections.Generic;
using UnityEngine;

namespace SDKBridge
{
    public class ArrowEventSDKBridge : EventBaseBridge
    {
        /// <summary>
        /// Reports itself ready at all times, without checking the SDK.
        /// </summary>
        public override bool IsInitialized => true;

        protected override void LogAllPlatformEvent(string key, object obj)
        {
            // A null payload is sent as an empty string instead of JSON.
            string json = "";
            if (obj != null)
            {
                json = JsonUtility.ToJson(obj);
            }
            ArrowSDK.INSTANCE.stats.LogEvent(key, json);
        }

        protected override void LogAFEvent(string key, object obj)
        {
            if (obj == null)
            {
                ArrowSDK.INSTANCE.stats.LogAFEvent(key);
            }
            else
            {
                ArrowSDK.INSTANCE.stats.LogAFEvent(key, ObjToDic(obj));
            }
        }

        protected override void LogFBEvent(string key, object obj)
        {

        }

        protected override void LogGAEvent(string key, object obj)
        {
            // Only a boxed float is sent as the event value; an int such as 5, or a double, fails
            // the float test and the key is logged alone.
            if (obj != null && obj is float)
            {
                ArrowSDK.INSTANCE.stats.LogGADesignEvent(key, (float)obj);
            }
            else
            {
                ArrowSDK.INSTANCE.stats.LogGADesignEvent(key);
            }
        }

        protected override void LogUMEvent(string key, object obj)
        {
            if (obj != null)
            {
                if (obj is string)
                {
                    ArrowSDK.INSTANCE.stats.LogUMEvent(key, obj as string);
                }
                else
                {
                    ArrowSDK.INSTANCE.stats.LogUMEvent(key, ObjToDic(obj));
                }
            }
            else
            {
                ArrowSDK.INSTANCE.stats.LogUMEvent(key);
            }
        }

        /// <summary>
        /// A Dictionary&lt;string, object&gt; is returned as the same instance. Any other object
        /// goes through JsonUtility, so only the fields it serializes appear, and when a key
        /// repeats the first value is kept.
        /// </summary>
        private Dictionary<string, object> ObjToDic(object obj)
        {
            if (obj is Dictionary<string, object>)
            {
                return obj as Dictionary<string, object>;
            }

            var jsonObj = new JSONObject(JsonUtility.ToJson(obj));
            var d = new Dictionary<string, object>();
            foreach (var item in jsonObj.ToDictionary())
            {
                if (!d.ContainsKey(item.Key))
                    d.Add(item.Key, item.Value);
            }
            return d;
        }

    }
}
