/*
 * Handles a request to assign a ticket line to a seat number. The ticket is loaded for
 * modification for the sending POS and the change goes through the ticket rather than straight to
 * the line. An audit event then records the ticket, the new seat number and the line.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketLineSeatNumberHandler : AutoCommitMessageHandler<SetTicketLineSeatNumberRequest>
    {
        private readonly ITicketRepository repository;

        private readonly IAuditEventDAO auditory;

        public SetTicketLineSeatNumberHandler(
            ITicketRepository repository,
            IAuditEventDAO auditory,
            IMenuQuantityValidator quantityValidator,
            IUserRepository userRepository,
            IPosRepository posRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetTicketLineSeatNumberRequest request)
        {
            var ticket = this.repository.GetForModification(request.TicketId, request.Sender.PosId);
            var line = ticket.GetLineById(request.TicketLineId);

            // The ticket applies the change, so any rules about seats on lines are kept by the
            // ticket.
            ticket.SetLineSeatNumber(line, request.SeatNumber);

            // The line object itself is passed as a format argument here, where the other handlers
            // pass Audit.String(line).
            this.auditory.Register(
                Audit.Event(AuditEventType.Ticket_SetLineSeatNumber, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_SEAT_NUMBER_CHANGED, Audit.String(ticket), request.SeatNumber, line));

            return new SetTicketLineQuantityResponse();
        }
    }
}
