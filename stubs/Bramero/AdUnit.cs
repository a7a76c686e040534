// Stand-in for the Bramero SDK's Bramero.Sdk.AdUnit: the ad unit its listener and ads interfaces
// name; nothing here reads it.
namespace Bramero.Sdk
{
    public class AdUnit
    {
    }
}
