/*
 * Request and response pair that marks an invoice as printed by its id. The response adds no
 * properties to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class MarkInvoiceAsPrintedRequest : AbstractMessage
    {
        public MarkInvoiceAsPrintedRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class MarkInvoiceAsPrintedResponse : AbstractMessage
    {
    }
}
