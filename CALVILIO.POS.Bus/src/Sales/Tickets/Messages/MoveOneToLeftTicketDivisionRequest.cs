/*
 * Request message that pairs a TicketDivisionDTO with a TicketLineDTO. Both start as default
 * instances, so neither property is null after construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class MoveOneToLeftTicketDivisionRequest : AbstractMessage
{
    public MoveOneToLeftTicketDivisionRequest()
    {
        Division = new TicketDivisionDTO();
        Line = new TicketLineDTO();
    }

    public TicketDivisionDTO Division { get; set; }
    public TicketLineDTO Line { get; set; }
}
