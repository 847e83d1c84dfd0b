/*
 * Request sets a ticket's cash discount and discount percentage in one message, both defaulting to
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketDiscountsRequest : AbstractMessage
    {
        public SetTicketDiscountsRequest()
        {
            TicketId = 0;
            CashDiscount = 0;
            DiscountPercentage = 0;
        }

        public int TicketId { get; set; }
        public decimal CashDiscount { get; set; }
        public decimal DiscountPercentage { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketDiscountsResponse : AbstractMessage
    {
        /// <summary>
        /// The response has no properties of its own beyond what AbstractMessage provides.
        /// </summary>
        public SetTicketDiscountsResponse()
        {
        }
    }
}
