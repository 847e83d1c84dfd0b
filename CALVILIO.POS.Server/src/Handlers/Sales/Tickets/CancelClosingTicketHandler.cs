/*
 * Undoes a partial closing by deleting the closing ticket split off from an original ticket,
 * inside a transaction the handler opens and commits itself. Both tickets are loaded for
 * modification on behalf of the requesting POS. A frozen closing ticket aborts the whole operation
 * before anything changes. Otherwise any online reservation is moved back to the original ticket,
 * an audit entry is written, and the closing ticket is deleted.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class CancelClosingTicketHandler : AbstractMessageHandler<CancelClosingTicketRequest>
	{
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IOnlineReservationRepository onlineReservationRepository;

        public CancelClosingTicketHandler(ITicketRepository repository, IAuditEventDAO auditory, IOnlineReservationRepository onlineReservationRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.onlineReservationRepository = onlineReservationRepository;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(CancelClosingTicketRequest message)
        {
            // Commit is the last step, so it is reached only if loading, the frozen check, the
            // reservation move, the audit and the delete all succeed.
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var closingTicket = this.repository.GetForModification(message.ClosingTicketId, requesterPosId: message.Sender.PosId);
                var originalTicket = this.repository.GetForModification(message.OriginalTicketId, requesterPosId: message.Sender.PosId);

                // Throwing here, before any change, leaves the tickets and the reservation
                // untouched.
                if (closingTicket.IsFrozen)
                {
                    throw new FrozenTicketException(closingTicket.Id);
                }

                // A reservation pointing at the closing ticket would be left dangling by the
                // delete below, so it is repointed to the original ticket first.
                this.onlineReservationRepository.FindByTicketId(closingTicket.Id).Apply(r => r.ChangeTicket(newTicket: originalTicket));
                // The audit details list the closing ticket's lines, so they must be read before
                // the ticket is deleted.
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_CancelPartialClosing, message, originalTicket.GlobalId).Text(Msg.MSG_TICKET_CANCEL_PARTIAL_TICKET_CLOSING, Audit.String(originalTicket))
                    .Details(Localize.Text(Msg.MSG_TICKET_CANCEL_PARTIAL_TICKET_CLOSING_DETAILS, Audit.Details(closingTicket.Lines))));
                closingTicket.Deleted();
                this.repository.Delete(closingTicket);
                tx.Commit();

                return new CancelClosingTicketResponse();
            }
        }
    }
}
