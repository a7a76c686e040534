namespace PFramework.SdkBridge
{
    /// <summary>
    /// 事件打点
    /// </summary>
    public interface IEventBridge
    {
        /// <summary>
        /// Lets callers check readiness; the interface does not say whether LogEvent drops, queues
        /// or throws while this is false.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// 打点
        /// </summary>
        /// <param name="key">自定义key</param>
        /// <param name="obj">主要是用于自定义参数,只支持以下类型:bool, long, double, string or <see cref="System.Collections.Generic.List"/>, or <see cref="System.Collections.Generic.Dictionary"/></param>
        /// <param name="eventPlatform">事件类型</param>
        void LogEvent(string key, object obj, EventPlatform eventPlatform = EventPlatform.All);
    }

    /// <summary>
    /// 事件统计平台
    /// </summary>
    public enum EventPlatform
    {
        /// <summary>
        /// 全平台
        /// </summary>
        All,
        /// <summary>
        /// Appsflyer
        /// </summary>
        AF,
        /// <summary>
        /// GameAnaltics 
        /// </summary>
        GA,
        /// <summary>
        /// FaceBook
        /// </summary>
        FB,
        /// <summary>
        /// 友盟
        /// </summary>
        UM
    }
}
