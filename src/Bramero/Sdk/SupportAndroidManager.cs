/*
 * Implements support calls on Android by invoking same-named Java methods on the wrapped SDK
 * object. Asynchronous results come back through a listener proxy that only enqueues them in
 * SupportHelper's shared queue; login callbacks run when messageCallDelegate is later invoked with
 * a queued item. Keychain methods are inert here.
 */
using System;
using UnityEngine;

namespace Bramero.Sdk
{
    class SupportAndroidManager : ISupport
    {

        AndroidJavaObject sdkManager;

        public SupportAndroidManager(AndroidJavaObject sdkManager)
        {
            this.sdkManager = sdkManager;
            // Registers the proxy with the Java object once per manager, so results have somewhere
            // to go before any login call.
            this.sdkManager.Call("setMessageCallBackListener", new AndroidMessageListener());
        }

        public string GetChannel()
        {
            return sdkManager.Call<string>("getChannel");
        }

        public string GetCountryCode()
        {
            return sdkManager.Call<string>("getCountryCode");
        }

        public string GetSystemVersion()
        {
            return sdkManager.Call<string>("getSystemVersion");
        }

        public string GetDeviceId()
        {
            return sdkManager.Call<string>("getDeviceId");
        }

        public string GetAppVersionName()
        {
            return sdkManager.Call<string>("getAppVersionName");
        }

        public void FacebookLogin(Action<FbLoginResult> onMessageCallBack)
        {
            Action<MessageCallBackSession> handler = null;
            // Declared null first so the lambda can unsubscribe itself; it skips other session
            // types and detaches after the first FbLoginResult. Overlapping logins both get that
            // one result, since a delegate's invocation list is fixed when it is invoked.
            handler = o =>
            {
                if (o is FbLoginResult)
                {
                    SupportHelper.messageCallDelegate -= handler;
                    onMessageCallBack((FbLoginResult)o);
                }
            };
            SupportHelper.messageCallDelegate += handler;
            sdkManager.Call("facebookLogin");
        }

        public void AppleLogin(Action<AppleLoginResult> onMessageCallBack)
        {
            // Throws, unlike the default manager, which ignores the call.
            throw new NotSupportedException();
        }

        public void RateUs()
        {
            sdkManager.Call("rateUs");
        }

        public string GetDeepLinkUrlScheme()
        {
            return sdkManager.Call<string>("getDeepLinkUrlScheme");
        }

        public string getKeychainValueWithKey(string key)
        {
            return "";
        }

        public void setKeychainValue(string key, string value)
        {
        }

        public void FacebookLogout()
        {
            sdkManager.Call("facebookLogout");
        }

        public string GetConversionData()
        {
            return sdkManager.Call<string>("getConversionData");
        }

        public string GetiOSIDFA()
        {
            // Returns "UNSUPPORTED", while the default manager returns an empty string.
            return "UNSUPPORTED";
        }

        public string GetiOSIDFV()
        {
            return "UNSUPPORTED";
        }
    }

    public class AndroidMessageListener : AndroidJavaProxy
    {
        public AndroidMessageListener() : base("com.mars.sdk.MessageListener") { }

        /// <summary>
        /// Unity calls this when Java invokes the listener method, so its name and parameter types
        /// must match. A null action throws here.
        /// </summary>
        public void onResult(string action, string resultJson, int errorCode, string errorMessage)
        {
            Debug.Log("LogMessageCallback action" + action + "resultJson:" + resultJson);
            if (action.Equals("facebookLogin"))
            {
                // Only this branch produces the type that FacebookLogin handlers accept.
                SupportHelper.messageCallQueue.Enqueue(new FbLoginResult(action, resultJson, errorCode, errorMessage));
            }
            else
            {
                SupportHelper.messageCallQueue.Enqueue(new MessageCallBackSession(action, resultJson, errorCode, errorMessage));
            }
        }

    }
}
