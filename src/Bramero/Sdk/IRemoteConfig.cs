namespace Bramero.Sdk
{
    /// <summary>
    /// remote config interface
    /// </summary>
    /// 
    public interface IRemoteConfig
    {
        /// <summary>
        /// check remote config ready or not
        /// </summary>
        /// <returns>bool</returns>
        bool IsRemoteConfigReady();

        /// <summary>
        ///  get value by remote config
        /// </summary>
        /// <param name="key">you defined key</param>
        /// <returns></returns>
        string GetRemoteConfig(string key);
    }
}
