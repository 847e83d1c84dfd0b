/*
 * Request naming a ticket line by TicketId and TicketLineId, with an array of SoldProductDTO from
 * the catalogue DTOs as addins. The array starts empty, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeTicketLineAddinsRequest : AbstractMessage
    {
        public ChangeTicketLineAddinsRequest()
        {
            this.TicketId = 0;
            this.TicketLineId = 0;
            this.Addins = new SoldProductDTO[0];
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public SoldProductDTO[] Addins { get; set; }
    }
}
