// Stand-in for the Arrow SDK's entry point Arrow.ArrowSDK: INSTANCE.ads (ad controller) and
// INSTANCE.stats (analytics).
namespace Arrow
{
    public class ArrowSDK
    {
        public static readonly ArrowSDK INSTANCE = new ArrowSDK();

        public readonly AdsController ads = new AdsController();
        public readonly StatsController stats = new StatsController();
    }
}
