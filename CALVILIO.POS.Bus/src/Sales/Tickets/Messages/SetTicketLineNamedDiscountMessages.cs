/*
 * Request applies the discount chosen by DiscountId to one ticket line, with an optional
 * authorizer. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineNamedDiscountRequest : AbstractMessage
    {
        public SetTicketLineNamedDiscountRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            DiscountId = 0;
            // AuthorizerId is nullable, yet it starts at 0 rather than null.
            AuthorizerId = 0;
        }

        public int DiscountId { get; set; }
        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public int? AuthorizerId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineNamedDiscountResponse : AbstractMessage
    {
        public SetTicketLineNamedDiscountResponse()
        {
        }
    }
}
