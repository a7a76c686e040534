namespace Bramero.Sdk
{
    /// <summary>
    /// event tracker interface (ga/facebook analytics/firebase analytics/appsflyer)
    /// </summary>
    public interface IEventTracker
    {
        /// <summary>
        /// check tracker ready or not    
        /// </summary>
        /// <returns></returns>
        bool IsEventTrackerReady();

        /// <summary>
        ///  You can use this function to record the events triggered by users in the game and analyze the game data
        /// </summary>
        /// <param name="eventName">you defined event name</param>
        /// <param name="jsonKeyValuePaires">event value(you should put the event name and value into a jsonstring and split it)</param>
        void LogFireBaseEvent(string eventName, string jsonKeyValuePaires = "");

        /// <summary>
        /// You can use this function to record the events triggered by users in the game and analyze the game data
        /// </summary>
        /// <param name="eventName">you defined event name</param>
        /// <param name="jsonKeyValuePaires">event value(you should put the event name and value into a jsonstring and split it)</param>
        void LogAppsFlyerEvent(string eventName, string jsonKeyValuePaires);

        /// <summary>
        /// game analytic
        /// </summary>
        /// <param name="eventName">you defined event name</param>
        /// <param name="value">you defined event value</param>
        void LogGameAnalyticEvent(string eventName, double value = 0);

        /// <summary>
        /// The game progress of the tracer with level, per level
        /// </summary>
        /// <param name="state">start:1,complete:2,fail:3</param>
        /// <param name="world"></param>
        /// <param name="stage"></param>
        /// <param name="level"></param>
        void LogGameAnalyticGameProgress(ProgressState state, string world, string stage = "", string level = "",int score = 0);

        /// <summary>
        /// Sets a game analytics custom dimension; i picks the slot, and the interface gives no
        /// valid range for it.
        /// </summary>
        void SetGameAnalyticCustomDimension(int i, string dimension);
    }

}
