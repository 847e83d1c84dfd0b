/*
 * Carries one ticket as a TicketDTO. The constructor pre-fills it with a default instance instead
 * of leaving it null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class GetTicketByIdResponse : AbstractMessage
{
    public GetTicketByIdResponse()
    {
        Ticket = new TicketDTO();
    }

    public TicketDTO Ticket { get; set; }
}
