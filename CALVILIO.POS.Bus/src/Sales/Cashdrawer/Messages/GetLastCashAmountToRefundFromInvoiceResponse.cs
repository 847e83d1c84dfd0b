/*
 * Response that holds the cash amount to refund for the invoice. Amount defaults to decimal zero.
 */
using System.Numerics;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetLastCashAmountToRefundFromInvoiceResponse : AbstractMessage
    {
        public decimal Amount { get; set; }
    }
}
