namespace Velrafen.Server
{
    /// <summary>
    /// Outcome of a request whose answer carries no data: the server's code (0 = done) and message.
    /// A request that got no answer has code -1 and the failure as its message.
    /// </summary>
    public class HttpResult
    {
        public int code;
        public string message;

        public bool IsSuccess => code == 0;
    }
}
