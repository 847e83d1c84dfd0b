/*
 * Sends one or more tickets to preparation again for the sender's point of sale and user. It first
 * checks that at least one ticket has content and that some line is neither New nor already
 * requested. Printer failures raised while preparing turn into a PrintError reply. Each ticket
 * that ends up with prepared lines gets an audit entry through the shared PrepareTicketHandler
 * routine.
 */
using System.Linq;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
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
    public class PrepareTicketAgainHandler : AutoCommitMessageHandler<PrepareTicketAgainRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;

        public PrepareTicketAgainHandler(ITicketRepository ticketRepository, IPosRepository posRepository, IUserRepository userRepository, IAuditEventDAO auditory)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(PrepareTicketAgainRequest message)
        {
            var pos = posRepository.FindById(message.Sender.PosId.Value);
            var user = userRepository.FindById(message.Sender.UserId.Value);
            var tickets = message.TicketIds.Select(id => ticketRepository.GetForModification(id, message.Sender.PosId)).ToArray();

            // All is true on an empty array, so a request with no ticket ids also fails with the
            // empty-ticket message.
            if (tickets.All(x => x.IsEmpty))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));
            }

            // Throws when no line qualifies. For example, a mix of New lines and already requested
            // lines leaves nothing to prepare again, while a single line in another state that has
            // not been requested lets the call through.
            if (tickets.SelectMany(x => x.Lines).All(x => x.Status == TicketLineStatus.New || x.HasBeenRequested))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_TICKET_CANNOT_BE_PREPARED_AGAIN));
            }

            // Both handlers are registered before PrepareAgain runs, so events it raises are
            // caught for this request.
            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
            On<TicketLinesPreparedEvent>(x => PrepareTicketHandler.AuditTicketsPrepared(auditory, x, message.Sender));

            Ticket.PrepareAgain(pos, user, tickets);

            return new PrepareTicketAgainResponse();
        }
    }
}
