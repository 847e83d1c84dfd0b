/*
 * Request to close the business day. It carries the balances for each payment method and a
 * free-text Incident. Both default to empty values, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class CloseBusinessDayRequest : AbstractMessage
    {
        public CloseBusinessDayRequest()
        {
            Balances = new PaymentMethodBalanceDTO[]{};
            Incident = string.Empty;
        }

        public PaymentMethodBalanceDTO[] Balances { get; set; }
        public string Incident { get; set; }
    }
}
