namespace Velrafen
{
    public enum BounsWithdrawErrorCode
    {
        Success = 0,
        WXNotBind = 20201,
        WithdrawTooMuch = 20202,
        UnknownError = 20203,
    }
  
}
