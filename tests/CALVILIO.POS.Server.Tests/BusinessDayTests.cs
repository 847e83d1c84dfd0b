using System.Linq;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A till closing its business day over HTTP to the server's bus, with the cash it counted:
    /// the closing balance report is rendered from the server's print template and kept with the
    /// close-out.
    /// </summary>
    public class BusinessDayTests : ServerOverHttp
    {
        [Fact]
        public void A_day_with_two_sales_and_a_cash_movement_closes_with_the_counted_cash_and_keeps_its_balance_report()
        {
            Send<CloseBusinessDayResponse>(new CloseBusinessDayRequest { Balances = CountedBalances(0m) });

            var preview = Assert.Single(Query("select BalanceReportPreview from PosCloseOut"));
            Assert.Contains("Total paid: 6.00", preview);
            Assert.Contains("Efectivo: 11.00 11.00 0.00", preview);
            Assert.Contains("Cash drawer: 11.00", preview);
        }

        [Fact]
        public void A_shortfall_without_a_note_is_refused_and_the_day_stays_open()
        {
            var error = Assert.Throws<OperationException>(() => Send<CloseBusinessDayResponse>(new CloseBusinessDayRequest { Balances = CountedBalances(-1m) }));

            Assert.Equal(Localize.Text(Res.Msg.MSG_ERROR_INCIDENT_REQUIRED), error.Message);
            Assert.Empty(Query("select Id from PosCloseOut"));
        }

        /// <summary>
        /// Two sales paid in cash and 5.00 put into the drawer between them; the till's current balances, the
        /// cash counted off by the given difference.
        /// </summary>
        private PaymentMethodBalanceDTO[] CountedBalances(decimal cashDifference)
        {
            SellTwoApplesAndClose();
            Send<RegisterCashTransactionResponse>(new RegisterCashTransactionRequest { Description = "Cambio", Amount = 5m });
            SellTwoApplesAndClose(openDay: false);

            var balances = Send<GetCurrentBalancesResponse>(new GetCurrentBalancesRequest()).Balances;
            foreach (var balance in balances)
                balance.ActualEndAmount = balance.ExpectedEndAmount + (balance.Method.IsCash ? cashDifference : 0m);
            Assert.Equal(11m, balances.Where(x => x.Method.IsCash).Sum(x => x.ExpectedEndAmount));
            return balances;
        }
    }
}
