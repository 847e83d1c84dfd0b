/*
 * Sets the table companions count on a ticket, sends a walk-in notice when a nonzero count goes on
 * a ticket with no online reservation, and writes an audit record. Process loads the ticket, reads
 * its reservation, hands the change to the companions service, then calls AuditOperation, which
 * picks the assigned or removed text from the count alone.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTableCompanionsHandler : AutoCommitMessageHandler<SetTableCompanionsRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;
        readonly ITableCompanionsService tableCompanionsService;

        readonly IOnlineReservationRepository onlineReservationRepository;
        readonly IOnlineReservationService onlineReservationService;

        public SetTableCompanionsHandler(ITicketRepository repository, IAuditEventDAO auditory, ITableCompanionsService tableCompanionsService,
            IOnlineReservationRepository onlineReservationRepository, IOnlineReservationService onlineReservationService)
        {
            this.repository = repository;
            this.tableCompanionsService = tableCompanionsService;
            this.onlineReservationRepository = onlineReservationRepository;
            this.onlineReservationService = onlineReservationService;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetTableCompanionsRequest message)
        {
            // The sender's PosId is used for the load as is; for the service call below a null
            // PosId is replaced by the POS that opened the ticket.
            var ticket = repository.GetForModification(message.TicketId, message.Sender.PosId);

            var command = message.TableCompanions;

            // Read before SetTableCompanions runs, so the walk-in check sees the reservation state
            // from before the change.
            var onlineReservation = onlineReservationRepository.FindByTicketId(ticket.Id);

            // UserId.Value throws InvalidOperationException when the sender has no user id, so a
            // user is required.
            tableCompanionsService.SetTableCompanions(message.TicketId, command, message.Sender.PosId ?? ticket.OpenerPos.Id, message.Sender.UserId.Value);

            //Online Reservation
            if (command.HasValue && command.Value != 0 && !onlineReservation.HasValue)
            {
                // Runs only for a non-null, nonzero count on a ticket without an online
                // reservation. The returned task is not awaited, so Process goes on without
                // waiting for it.
                onlineReservationService.NotifyWalkInAsync(ticket);
            }

            AuditOperation(auditory, message, message.TableCompanions, ticket);
            return new SetTableCompanionsResponse();
        }

        public static void AuditOperation(IAuditEventDAO auditory, AbstractMessage message, int? tableCompanions, Ticket ticket)
        {
            // Null, 0 or a negative count gives the removed text; e.g. 3 logs assigned with 3, and
            // null logs removed.
            if (tableCompanions.HasValue && tableCompanions > 0)
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_SetTableCompanions, message, ticket.GlobalId)
                    .Text(Msg.MSG_TABLE_COMPANIONS_ASSIGNED, Audit.String(ticket), tableCompanions));
            }
            else
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_SetTableCompanions, message, ticket.GlobalId)
                    .Text(Msg.MSG_TABLE_COMPANIONS_REMOVED, Audit.String(ticket), tableCompanions));
            }
        }
    }
}
