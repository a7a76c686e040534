// Stand-in for the Bramero SDK's Bramero.Sdk.MessageCallBackSession, FbLoginResult and
// AppleLoginResult: the answers of the SDK's native calls (action, result JSON, error).
namespace Bramero.Sdk
{
    public class MessageCallBackSession
    {
        public readonly string action;
        public readonly string resultJson;
        public readonly int errorCode;
        public readonly string errorMessage;

        public MessageCallBackSession(string action, string resultJson, int errorCode, string errorMessage)
        {
            this.action = action;
            this.resultJson = resultJson;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }
    }

    public class FbLoginResult : MessageCallBackSession
    {
        public FbLoginResult(string action, string resultJson, int errorCode, string errorMessage)
            : base(action, resultJson, errorCode, errorMessage)
        {
        }
    }

    public class AppleLoginResult
    {
    }
}
