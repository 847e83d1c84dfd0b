/*
 * Request message naming one invoice by its integer InvoiceId, preset to 0 by the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetInvoiceDetailsRequest : AbstractMessage
{
    public GetInvoiceDetailsRequest()
    {
        InvoiceId = 0;
    }
    public int InvoiceId { get; set; }
}
