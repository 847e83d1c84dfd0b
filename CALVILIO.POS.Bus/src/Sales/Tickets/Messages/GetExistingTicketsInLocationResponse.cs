/*
 * Reply returning an array of TicketSummaryDTO from the Restaurant DTO namespace. The constructor
 * creates it zero-length, so Tickets is never null on a fresh response.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetExistingTicketsInLocationResponse : AbstractMessage
    {
        public GetExistingTicketsInLocationResponse()
        {
            this.Tickets = new TicketSummaryDTO[0];
        }

        public TicketSummaryDTO[] Tickets { get; set; }
    }
}
