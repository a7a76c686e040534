/*
 * Withdrawal result codes: 0 means success, failures use explicit values 20201 to 20203.
 */
namespace Velrafen
{
    public enum BonusWithdrawErrorCode
    {
        Success = 0,
        WXNotBind = 20201,
        WithdrawTooMuch = 20202,
        UnknownError = 20203,
    }
  
}
