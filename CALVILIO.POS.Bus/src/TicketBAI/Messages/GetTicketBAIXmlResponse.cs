/*
 * Message carrying one XML document as a string, which starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.Messages;

[TypeScriptMessage]
public class GetTicketBAIXmlResponse : AbstractMessage
{
    public GetTicketBAIXmlResponse()
    {
        Xml = string.Empty;
    }

    public string Xml { get; set; }
}
