/*
 * Request for the cash amount refundable from one ticket, identified by TicketId. TicketId
 * defaults to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    public class GetCashAmountToRefundFromTicketRequest : AbstractMessage
    {
        public GetCashAmountToRefundFromTicketRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}
