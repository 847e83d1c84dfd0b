/*
 * Request gives a new decimal Quantity for one ticket line, along with a TicketLineStatus and a
 * flag for notifying kitchen printers. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineQuantityRequest : AbstractMessage
    {
        public SetTicketLineQuantityRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Quantity = 0;
            // Defaults are TicketLineStatus.New and no kitchen printer notification, alongside
            // zero ids and quantity.
            TicketLineStatus = TicketLineStatus.New;
            NotifyKitchenPrinters = false;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public decimal Quantity { get; set; }
        public TicketLineStatus TicketLineStatus { get; set; }
        public bool NotifyKitchenPrinters { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineQuantityResponse : AbstractMessage
    {
        public SetTicketLineQuantityResponse()
        {
        }
    }
}
