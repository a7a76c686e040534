/*
 * Three states valued 0 to 2, so default(BonusStatus) is None.
 */
namespace Velrafen.Server
{
    public enum BonusStatus
    {
        None,
        CanGet,
        HasGet,
    }
}
