namespace Figure
{
    public enum GiftType
    {
        None,//无
        Red,//红包
        Fs,//免费
        Money,//现金
        Gift//月礼袋
    }
    /// <summary>
    /// Starts at 1, unlike GiftType, so default(FlyType) matches no member.
    /// </summary>
    public enum FlyType
    {
        Red = 1,//红包飞
        Level =2,//飞积分
        money =3 //飞现金
    }
    
}
