/*
 * Request that names a ticket by integer id and carries a ClaimTicket flag. The constructor
 * defaults them to 0 and false.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetTicketByIdRequest : AbstractMessage
    {
        public GetTicketByIdRequest()
        {
            this.TicketId = 0;
            // ClaimTicket is off unless the sender sets it to true.
            this.ClaimTicket = false;
        }

        public int TicketId { get; set; }

        public bool ClaimTicket { get; set; }
    }
}
