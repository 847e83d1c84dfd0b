/*
 * Request message naming a source ticket, a target location and an optional target ticket.
 * TargetTicketId starts null and KeepPrices starts false, while TargetLocation starts as a default
 * TicketLocationDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class MoveTicketRequest : AbstractMessage
{
    public MoveTicketRequest()
    {
        SourceTicketId = 0;
        TargetLocation = new TicketLocationDTO();
        TargetTicketId = null;
        KeepPrices = false;
    }

    public int SourceTicketId { get; set; }
    public TicketLocationDTO TargetLocation { get; set; }
    public bool KeepPrices { get; set; }
    public int? TargetTicketId { get; set; }
}
