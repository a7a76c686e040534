/*
 * Bridge-level ad states; WillShow at 1 shifts every later value one above the SDK's AdAction.
 */
namespace PFramework.SdkBridge
{
    public enum BridgeAdState
    {
        Ready,
        WillShow,
        Shown,
        Opened,
        Clicked,
        Closed,
        Error,
        Playended,
        Rewarded,
        Unknown
    }
}
