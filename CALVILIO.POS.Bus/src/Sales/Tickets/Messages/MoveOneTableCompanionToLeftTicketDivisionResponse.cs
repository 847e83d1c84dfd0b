/*
 * Response message returning a TicketDivisionDTO. The constructor supplies a default instance, so
 * Division is not null unless a caller later assigns null to it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class MoveOneTableCompanionToLeftTicketDivisionResponse : AbstractMessage
    {
        public MoveOneTableCompanionToLeftTicketDivisionResponse()
        {
            Division = new TicketDivisionDTO();
        }

        public TicketDivisionDTO Division { get; set; }
    }
}
