// One ad state change as the bridge hands it to listeners: which kind of ad, at which placement,
// what happened, and the SDK's error if any.
namespace PFramework.SdkBridge
{
    public class AdsStateMessage
    {
        public BridgeAdType type;
        public BridgeAdState adState;
        public string placement;
        public int errorCode;
        public string errorMessage;

        public AdsStateMessage(BridgeAdType type, BridgeAdState adState, string placement, int errorCode = 0, string errorMessage = "")
        {
            this.type = type;
            this.adState = adState;
            this.placement = placement;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }
    }
}
