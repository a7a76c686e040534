/*
 * Lists four corner-to-corner grid fill orders, with explicit values 0 to 3.
 */
namespace SuperScrollView
{
    public enum GridItemArrangeType
    {
        TopLeftToBottomRight = 0,
        BottomLeftToTopRight = 1,
        TopRightToBottomLeft = 2,
        BottomRightToTopLeft = 3
    }

}
