/*
 * Request naming the ticket to close in part and the per-item ClosingQuantityDTO entries, whose
 * array starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class BeginPartialTicketClosingRequest: AbstractMessage
    {
        public BeginPartialTicketClosingRequest()
        {
            this.OriginalTicketId = 0;
            this.ClosingQuantities = new ClosingQuantityDTO[0];
            // Left null by default, unlike the other members. The nullable int can therefore tell
            // an unset companion count apart from an explicit value of 0.
            this.ClosingTableCompanions = null;
        }

        public int OriginalTicketId { get; set; }
        public ClosingQuantityDTO[] ClosingQuantities { get; set; }
        public int? ClosingTableCompanions { get; set; }
    }
}
