using UnityEngine;

namespace SuperScrollView
{
    /// <summary>
    /// The types of corners for the item.
    /// </summary>
    public enum ItemCornerEnum
    {
        /// <summary>
        /// Listed clockwise from the left bottom; implicit values 0 to 3 shift if a member is
        /// inserted.
        /// </summary>
        LeftBottom,  //the left bottom corner
        LeftTop,//the left top corner
        RightTop,//the right top corner
        RightBottom//the right bottom corner
    }
}
