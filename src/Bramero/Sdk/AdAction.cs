/*
 * Lowercase ad lifecycle events; values 0 to 8 follow the same order as Arrow.AdAction.
 */
namespace Bramero.Sdk
{
    public enum AdAction
    {
        ready = 0,
        shown = 1,
        opened = 2,
        clicked = 3,
        closed = 4,
        error = 5,
        playended = 6,
        rewarded = 7,
        unknown = 8
    }
}
