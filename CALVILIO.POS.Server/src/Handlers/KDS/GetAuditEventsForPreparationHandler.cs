/*
 * Returns the audit events recorded for one ticket. The ticket is loaded read-only by TicketId,
 * and events are then fetched by its GlobalId. Events such as Preparation_Finish, which
 * FinishCookingHandler registers under the ticket's GlobalId, are found this way.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetAuditEventsForPreparationHandler : AutoCommitMessageHandler<GetAuditEventsForPreparationRequest>
{
    private readonly IAuditEventDAO eventDao;
    private readonly ITicketRepository ticketRepository;
    
    public GetAuditEventsForPreparationHandler(
        IAuditEventDAO eventDao,
        ITicketRepository ticketRepository)
    {
        this.eventDao = eventDao;
        this.ticketRepository = ticketRepository;
    }

    protected override AbstractMessage Process(GetAuditEventsForPreparationRequest request)
    {
        var ticket = ticketRepository.GetForReadOnly(request.TicketId);
        // FindForTickets takes a collection of ids, so the single GlobalId is wrapped in a
        // one-element array.
        IList<AuditEventDTO> events = eventDao.FindForTickets(ticket.GlobalId.AsArray());
        return new GetAuditEventsForPreparationResponse
        {
            Events = events.ToArray()
        };
    }
}
