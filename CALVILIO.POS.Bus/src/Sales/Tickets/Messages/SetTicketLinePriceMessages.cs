/*
 * Request gives a decimal Price for one line of one ticket, addressed by both ids. Every field
 * starts at 0 and the response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLinePriceRequest : AbstractMessage
    {
        public SetTicketLinePriceRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Price = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public decimal Price { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLinePriceResponse : AbstractMessage
    {
        public SetTicketLinePriceResponse()
        {
        }
    }
}
