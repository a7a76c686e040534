// Base of an analytics SDK adapter: an event goes to the member of the platform it is meant for.
namespace PFramework.SdkBridge
{
    /// <summary>
    /// Implements IEventBridge's LogEvent by switching on EventPlatform and calling the one
    /// abstract per-platform logger that a subclass supplies.
    /// </summary>
    public abstract class EventBaseBridge : IEventBridge
    {
        public abstract bool IsInitialized { get; }

        /// <summary>
        /// An EventPlatform value outside the five cases is ignored without a log; key and obj go
        /// on unchecked.
        /// </summary>
        public void LogEvent(string key, object obj, EventPlatform eventPlatform = EventPlatform.All)
        {
            switch (eventPlatform)
            {
                case EventPlatform.All:
                    LogAllPlatformEvent(key, obj);
                    break;
                case EventPlatform.AF:
                    LogAFEvent(key, obj);
                    break;
                case EventPlatform.GA:
                    LogGAEvent(key, obj);
                    break;
                case EventPlatform.FB:
                    LogFBEvent(key, obj);
                    break;
                case EventPlatform.UM:
                    LogUMEvent(key, obj);
                    break;
            }
        }

        /// <summary>
        /// Called alone for All, not followed by the four single-platform loggers, so this member
        /// alone reaches every platform.
        /// </summary>
        protected abstract void LogAllPlatformEvent(string key, object obj);

        protected abstract void LogAFEvent(string key, object obj);

        protected abstract void LogFBEvent(string key, object obj);

        protected abstract void LogGAEvent(string key, object obj);

        protected abstract void LogUMEvent(string key, object obj);
    }
}
