// Stand-in for the Bramero SDK's Bramero.Sdk.BrameroNativeAdViewAttributes: the native ad view
// layout its ads interface names; nothing here reads it.
namespace Bramero.Sdk
{
    public class BrameroNativeAdViewAttributes
    {
    }
}
