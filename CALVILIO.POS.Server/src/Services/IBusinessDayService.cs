/*
 * Decides whether a pos can open, giving a reason through an out string.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Restaurant;

    public interface IBusinessDayService
    {
        bool CanOpen(PosBase pos, out string reason);
    }
}
