/*
 * Bridge-level ad formats, numbered 0 to 5 in declaration order.
 */
namespace PFramework.SdkBridge
{
    public enum BridgeAdType
    {
        Banner,
        Interstitial,
        RewardedVideo,
        Native,
        Offerwall,
        Unknown
    }
}
