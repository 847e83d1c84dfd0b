/*
 * Response message returning a TicketDivisionDTO, which the constructor pre-fills with a default
 * instance instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class MoveOneToLeftTicketDivisionResponse : AbstractMessage
{
    public MoveOneToLeftTicketDivisionResponse()
    {
        Division = new TicketDivisionDTO();
    }

    public TicketDivisionDTO Division { get; set; }
}
