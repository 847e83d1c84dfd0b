/*
 * Request message listing several invoices by id in InvoiceIds, which starts as an empty array
 * instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetInvoicesLineDetailsRequest : AbstractMessage
{
    public GetInvoicesLineDetailsRequest()
    {
        InvoiceIds = [];
    }
    public int[] InvoiceIds { get; set; }
}
