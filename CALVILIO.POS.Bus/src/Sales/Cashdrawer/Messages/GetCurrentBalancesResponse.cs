/*
 * Response that lists the current balance for each payment method as PaymentMethodBalanceDTO
 * entries. The array is empty by default, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

[TypeScriptMessage]
public class GetCurrentBalancesResponse : AbstractMessage
{
    public GetCurrentBalancesResponse()
    {
        Balances = new PaymentMethodBalanceDTO[]{};
    }

    public PaymentMethodBalanceDTO[] Balances { get; set; }
}
