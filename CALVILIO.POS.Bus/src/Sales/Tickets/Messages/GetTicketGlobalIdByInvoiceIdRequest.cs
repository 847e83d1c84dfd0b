/*
 * Request message holding a single invoice id, which starts at 0 until the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class GetTicketGlobalIdByInvoiceIdRequest : AbstractMessage
{
    public GetTicketGlobalIdByInvoiceIdRequest()
    {
        InvoiceId = 0;
    }

    public int InvoiceId { get; set; }
}
