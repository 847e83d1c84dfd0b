/*
 * Sends a single line of one ticket to preparation again. The ticket must not be empty, and the
 * chosen line must be neither New nor already requested; otherwise a domain error is raised.
 * Printer failures become a PrintError reply, and prepared lines are audited through
 * PrepareTicketHandler's shared routine.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class PrepareTicketLineAgainHandler : AutoCommitMessageHandler<PrepareTicketLineAgainRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;

        public PrepareTicketLineAgainHandler(ITicketRepository ticketRepository, IPosRepository posRepository, IUserRepository userRepository, IAuditEventDAO auditory)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(PrepareTicketLineAgainRequest message)
        {
            var pos = posRepository.FindById(message.Sender.PosId.Value);
            var user = userRepository.FindById(message.Sender.UserId.Value);
            var ticket = ticketRepository.GetForModification(message.TicketId, message.Sender.PosId);

            if (ticket.IsEmpty)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));
            }

            var line = ticket.GetLineById(message.LineId);
            // Applies the whole-ticket rule to a single line: a line that is New, or one already
            // requested, is rejected.
            if (line.Status == TicketLineStatus.New || line.HasBeenRequested)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_TICKET_LINE_CANNOT_BE_PREPARED_AGAIN));
            }

            // Registered before PrepareAgain, so events raised during it reach this request's
            // reply and its audit.
            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
            On<TicketLinesPreparedEvent>(x => PrepareTicketHandler.AuditTicketsPrepared(auditory, x, message.Sender));

            // Passes the line through AsArray to the overload that takes the ticket together with
            // the lines to prepare again.
            Ticket.PrepareAgain(pos, user, ticket, line.AsArray());

            return new PrepareTicketLineAgainResponse();
        }
    }
}
