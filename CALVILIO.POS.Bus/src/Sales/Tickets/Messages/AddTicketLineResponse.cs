/*
 * Reply to adding a ticket line: the ticket plus any low-stock warnings. Both start non-null, the
 * warnings as an empty array.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;
    using Warehouse.DTOs;

    [TypeScriptMessage]
    public class AddTicketLineResponse : AbstractMessage
    {
        public AddTicketLineResponse()
        {
            Ticket = new TicketDTO();
            LowStockWarnings = new LowStockWarningDTO[] { };
        }

        public TicketDTO Ticket { get; set; }

        public LowStockWarningDTO[] LowStockWarnings { get; set; }
    }
}
