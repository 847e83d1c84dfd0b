/*
 * Request naming a ticket by id along with a free-text reason. Both start at neutral defaults: 0
 * for the id and an empty string for the reason.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateLossRequest : AbstractMessage
    {
        public CreateLossRequest()
        {
            this.TicketId = 0;
            // Reason starts as an empty string, not null, so string operations on it do not need a
            // null check.
            this.Reason = "";
        }

        public int TicketId { get; set; }

        public string Reason { get; set; }
    }
}
