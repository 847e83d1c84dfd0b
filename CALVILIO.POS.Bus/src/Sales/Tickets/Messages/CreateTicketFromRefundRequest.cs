/*
 * Request that names an invoice by integer id. InvoiceId defaults to 0 until the sender assigns
 * it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateTicketFromRefundRequest : AbstractMessage
    {
        public CreateTicketFromRefundRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}
