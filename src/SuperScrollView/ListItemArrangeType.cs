namespace SuperScrollView
{
    /// <summary>
    /// The arranging types in a scrollview.
    /// </summary>
    public enum ListItemArrangeType
    {
        /// <summary>
        /// The vertical types are 0 and 1 and the horizontal types are 2 and 3. Keep this split
        /// when adding members.
        /// </summary>
        TopToBottom = 0,     //The item position arranging order in the scrollview is from top to bottom. This scroll direction is vertical.
        BottomToTop = 1,     //The item position arranging order in the scrollview is from bottom to top. This scroll direction is vertical.
        LeftToRight = 2,     //The item position arranging order in the scrollview is from left to right. This scroll direction is horizontal.
        RightToLeft = 3      //The item position arranging order in the scrollview is from right to left. This scroll direction is horizontal.
    }
}
