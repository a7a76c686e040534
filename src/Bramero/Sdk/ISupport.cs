using System;


namespace Bramero.Sdk
{
    /// <summary>
    /// support interface
    /// </summary>
    interface ISupport
    {
        /// <summary>
        /// get current country
        /// </summary>
        /// <returns> country code  </returns>
        string GetCountryCode();

        /// <summary>
        /// get game channel
        /// </summary>
        /// <returns></returns>
        string GetChannel();

        /// <summary>
        /// get operating system
        /// </summary>
        /// <returns></returns>
        string GetSystemVersion();

        /// <summary>
        /// get game version
        /// </summary>
        /// <returns></returns>
        string GetAppVersionName();

        /// <summary>
        /// get device id
        /// </summary>
        /// <returns></returns>
        string GetDeviceId();

        /// <summary>
        /// get app deep link url scheme
        /// </summary>
        /// <returns></returns>
        string GetDeepLinkUrlScheme();

        /// <summary>
        /// get conversion data(only ios)
        /// </summary>
        /// <returns></returns>
        string GetConversionData();

        /// <summary>
        /// get IDFA(only ios)
        /// </summary>
        /// <returns></returns>
        string GetiOSIDFA();

        /// <summary>
        /// get IDFV(only ios)
        /// </summary>
        /// <returns></returns>
        string GetiOSIDFV();

        /// <summary>
        /// open score panel
        /// </summary>
        void RateUs();

        /// <summary>
        /// facebook login 
        /// </summary>
        /// <param name="onMessageCallBack">login callback</param>
        void FacebookLogin(Action<FbLoginResult> onMessageCallBack);

        /// <summary>
        /// apple login
        /// </summary>
        /// <param name="onMessageCallBack">login callback</param>
        void AppleLogin(Action<AppleLoginResult> onMessageCallBack);

        /// <summary>
        /// facebook logout
        /// </summary>
        void FacebookLogout();

        /// <summary>
        /// The Android and default managers always return an empty string, so empty can mean "no
        /// value" as well as a stored empty one.
        /// </summary>
        string getKeychainValueWithKey(string key);
        /// <summary>
        /// The Android and default managers ignore this call, so nothing set here is read back on
        /// those platforms.
        /// </summary>
        void setKeychainValue(string key, string value);
    }
}
