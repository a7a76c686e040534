// What SdkBridgeManager.RegesterAdState hands back: one listener of the states of one placement
// and ad type, given back to UnRegisterAdState to stop listening.
using System;

namespace PFramework.SdkBridge
{
    public class AdListenerToken
    {
        public readonly string placement;
        public readonly BridgeAdType type;
        internal readonly Action<AdsStateMessage> handler;

        internal AdListenerToken(string placement, BridgeAdType type, Action<AdsStateMessage> handler)
        {
            this.placement = placement;
            this.type = type;
            this.handler = handler;
        }
    }
}
