namespace Bramero.Sdk
{
    /// <summary>
    /// log interface
    /// </summary>
    public interface ILogOutput
    {
        /// <summary>
        /// Called once per entry; NativeCrossLogOutput acts only on ERROR and above.
        /// </summary>
        void Log(BrameroLog.LogData logData);
        void Close();
    }
}
