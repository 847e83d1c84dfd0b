/*
 * Builds BalanceReport variants for a master and user (final from the given PaymentMethodBalance
 * values, total and partial) and a SystemCloseOutReport from a SystemCloseOut.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface IBalanceReportGenerator
    {
        BalanceReport GenerateFinal(PosBase master, User user, PaymentMethodBalance[] balances);

        BalanceReport GenerateTotal(PosBase master, User user);

        BalanceReport GeneratePartial(PosBase master, User user);

        SystemCloseOutReport GenerateSystem(SystemCloseOut closeOut, User user);
    }
}
