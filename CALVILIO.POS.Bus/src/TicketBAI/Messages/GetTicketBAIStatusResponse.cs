/*
 * Wraps a single TicketBAIStatusDTO in a message. The constructor creates one, so Status is not
 * null on a fresh response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.Messages;

[TypeScriptMessage]
public class GetTicketBAIStatusResponse : AbstractMessage
{
    public GetTicketBAIStatusResponse()
    {
        Status = new TicketBAIStatusDTO();
    }

    public TicketBAIStatusDTO Status { get; set; }
}
