// Layout an ad may need when it is loaded or shown: the banner's height and the native ad's box
// in screen pixels.
namespace PFramework.SdkBridge
{
    public class AdSettings
    {
        public int bannerHeight;
        public AdRect nativeRect = new AdRect();
    }

    public class AdRect
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
