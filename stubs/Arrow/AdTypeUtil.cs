// Stand-in for the Arrow SDK's Arrow.AdTypeUtil: turns the SDK's integer ad type code (Arrow's
// own AdType numbering) into an AdType.
using System;

namespace Arrow
{
    public static class AdTypeUtil
    {
        public static AdType GetAdType(int code)
        {
            return Enum.IsDefined(typeof(AdType), code) ? (AdType)code : AdType.UNKNOWN;
        }
    }
}
