// Stand-in for the Bramero SDK's Bramero.Sdk.BrameroLog: the log record its log outputs receive.
namespace Bramero.Sdk
{
    public static class BrameroLog
    {
        public enum LogLevel
        {
            ERROR
        }

        public class LogData
        {
            public LogLevel Level;
            public string Log;
            public string Track;
        }
    }
}
