/*
 * Request selects a price list for a ticket. PriceListId is nullable and starts null, TicketId
 * starts at 0, and the response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketPriceListRequest : AbstractMessage
    {
        public SetTicketPriceListRequest()
        {
            PriceListId = null;
            TicketId = 0;
        }

        public int? PriceListId { get; set; }
        public int TicketId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketPriceListResponse : AbstractMessage
    {
        public SetTicketPriceListResponse()
        {
        }
    }
}
