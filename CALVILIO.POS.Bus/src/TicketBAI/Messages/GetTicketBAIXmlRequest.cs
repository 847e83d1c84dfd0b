/*
 * Message carrying one invoice id, which starts at zero until the sender assigns it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.Messages;

[TypeScriptMessage]
public class GetTicketBAIXmlRequest : AbstractMessage
{
    public GetTicketBAIXmlRequest()
    {
        InvoiceId = 0;
    }

    public int InvoiceId { get; set; }
}
