/*
 * Request sets both a cash discount and a discount percentage on one ticket line in one message,
 * with all four values defaulting to 0. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineDiscountsRequest : AbstractMessage
    {
        public SetTicketLineDiscountsRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            CashDiscount = 0;
            DiscountPercentage = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public decimal CashDiscount { get; set; }
        public decimal DiscountPercentage { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineDiscountsResponse : AbstractMessage
    {
        public SetTicketLineDiscountsResponse()
        {
        }
    }
}
