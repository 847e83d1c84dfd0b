/*
 * Request applies the discount picked by DiscountId to a whole ticket, with an optional
 * AuthorizerId. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketNamedDiscountRequest : AbstractMessage
    {
        public SetTicketNamedDiscountRequest()
        {
            TicketId = 0;
            DiscountId = 0;
            // Nullable, but initialized to 0 rather than null.
            AuthorizerId = 0;
        }

        public int DiscountId { get; set; }
        public int TicketId { get; set; }
        public int? AuthorizerId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketNamedDiscountResponse : AbstractMessage
    {
        public SetTicketNamedDiscountResponse()
        {
        }
    }
}
