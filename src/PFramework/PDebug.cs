// The framework's log: hands on to UnityEngine.Debug.
namespace PFramework
{
    public static class PDebug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }
}
