/*
 * Receiver contract for ad lifecycle callbacks, one method per event; only Error carries extra
 * data, a numeric code and a message.
 */
namespace Bramero.Sdk
{
    public interface IAdListener
    {
        void Ready(AdUnit unit);

        void Shown(AdUnit unit);

        void Opened(AdUnit unit);

        void Clicked(AdUnit unit);

        void Closed(AdUnit unit);

        void Error(AdUnit unit, int errorCode, string errorMessage);

        void Rewared(AdUnit unit);

        void Playended(AdUnit unit);
    }
}
