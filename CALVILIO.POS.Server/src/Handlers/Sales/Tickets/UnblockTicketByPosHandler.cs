/*
 * Releases the POS block on a ticket and, when the request asks for it, audits an unlock done by a
 * POS other than the one that held the block.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class UnblockTicketByPosHandler : AutoCommitMessageHandler<UnblockTicketByPosRequest>
{
  private readonly ITicketRepository ticketRepository;
  private readonly IAuditEventDAO audit;

  public UnblockTicketByPosHandler(ITicketRepository ticketRepository, IAuditEventDAO audit)
  {
    this.ticketRepository = ticketRepository;
    this.audit = audit;
  }

  protected override Bus.Common.Messages.AbstractMessage Process(UnblockTicketByPosRequest request)
  {
    // The ticket is fetched through GetForModification because UnblockedByPos changes it.
    Ticket ticket = ticketRepository.GetForModification(request.TicketId, null);
        Domain.Restaurant.PosBase posBlocker = ticket.BlockerPos;  // Cachear antes de desbloquear
        
        ticket.UnblockedByPos();

    // An audit entry is written only when the request asks for one, the ticket had a real blocker
    // (not PosBase.Null), and that blocker is not the sender's POS. For example, POS 3 releasing a
    // ticket held by POS 5 is audited, while POS 5 releasing its own block is not.
    if (request.Audit && !posBlocker.Equals(Domain.Restaurant.PosBase.Null) && posBlocker.Id != request.Sender.PosId)
      audit.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_UnlockedByPos, request, ticket.GlobalId)
          .Text(Msg.MSG_TICKET_UNLOCKED_BY_POS, Audit.String(ticket), Audit.String(posBlocker)));

    return new UnblockTicketByPosResponse();
  }
}
