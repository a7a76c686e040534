/*
 * Serializable ad formats 0 to 6, ordered differently from Arrow.AdType: banner is 2 here, 0
 * there.
 */
using System;

namespace Bramero.Sdk
{
    [Serializable]
    public enum AdType
    {
        rewarded = 0,
        inter = 1,
        banner = 2,
        offerwall = 3,
        native = 4,
        splash = 5,
        unknown = 6
    }
}
