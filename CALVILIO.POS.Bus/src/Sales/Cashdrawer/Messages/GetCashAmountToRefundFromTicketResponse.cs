/*
 * Response that holds the cash amount to refund. Amount defaults to decimal zero.
 */
using System.Numerics;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    public class GetCashAmountToRefundFromTicketResponse : AbstractMessage
    {
        public decimal Amount { get; set; }
    }
}
