/*
 * Decides whether a point of sale may open its business day and gives the reason when it may not.
 * The instance method loads every POS from the repository and passes them to the static overload,
 * which holds the rules.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class BusinessDayService : IBusinessDayService
    {
        private readonly IPosRepository posRepository;

        public BusinessDayService(IPosRepository posRepository)
        {
            this.posRepository = posRepository;
        }

        public bool CanOpen(PosBase pos, out string reason)
        {
            return CanOpen(pos, this.posRepository.FindAll().ToArray(), out reason);
        }

        public static bool CanOpen(PosBase pos, PosBase[] existingPos, out string reason)
        {
            reason = string.Empty;

            // A slave POS never opens its own day; the reason names its master.
            if (pos.IsSlave)
            {
                reason = Localize.Text(Res.Msg.MSG_BUSINESS_DAY_MUST_BE_OPENED_IN_MASTER, pos.Master.Name);
                return false;
            }

            // A POS that handles cash can always open.
            if (pos.AllowCashTransactions) { return true; }

            // Otherwise some POS must both handle cash and have its day open: if the only cash POS
            // is closed, or the list is empty, the answer is false.
            var result = existingPos.Any(x => x.IsDayOpened && x.AllowCashTransactions);
            if(!result)
            {
                reason = Localize.Text(Res.Msg.MSG_THERE_IS_NOT_ANY_POS_ALLOWING_CASH_TRANSACTIONS_WITH_OPEN_DAY);
            }

            return result;
        }
    }
}
