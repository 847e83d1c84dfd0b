/*
 * Request carries only an InvoiceId, 0 by default. The response adds no properties beyond
 * AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class UpdateCustomerDataFromInvoiceRequest : AbstractMessage
    {
        public UpdateCustomerDataFromInvoiceRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
    [TypeScriptMessage]
    public class UpdateCustomerDataFromInvoiceResponse : AbstractMessage
    {
        public UpdateCustomerDataFromInvoiceResponse()
        {
        }
    }
}
