namespace Figure
{    
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum PopType
    {
        /// <summary>
        /// First member, so it is the default value of an unset PopType.
        /// </summary>
        None,
        /// <summary>
        /// 月礼袋
        /// </summary>
        FanGiftBag,
        /// <summary>
        /// 红包箱
        /// </summary>
        RedBox,
        /// <summary>
        /// 现金
        /// </summary>
        Money
    }
}
