/*
 * Asks for XML by a list of invoice ids. The array starts empty, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetVerifactuXmlRequest : AbstractMessage
{
    public GetVerifactuXmlRequest()
    {
        InvoiceIds = [];
    }

    public int[] InvoiceIds { get; set; }
}
