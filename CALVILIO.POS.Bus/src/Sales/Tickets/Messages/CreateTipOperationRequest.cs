/*
 * Request that names an invoice by integer id; InvoiceId starts at 0 until set.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateTipOperationRequest : AbstractMessage
    {
        public CreateTipOperationRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}
