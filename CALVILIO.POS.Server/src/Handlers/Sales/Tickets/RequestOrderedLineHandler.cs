/*
 * Handles a request to send a single line of one ticket to preparation. Process loads the sender's
 * point of sale and user, loads the ticket for modification on behalf of that point of sale and
 * rejects it if it is empty. It then finds the requested line and passes the ticket with just that
 * line to Ticket.RequestOrderedItems. A printer failure during that call becomes a PrintError
 * result, and the requested event produces one audit record naming the ticket and the line.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class RequestOrderedLineHandler : AutoCommitMessageHandler<RequestOrderedLineRequest>
    {        
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;

        public RequestOrderedLineHandler(
            ITicketRepository ticketRepository,
            IPosRepository posRepository,
            IUserRepository userRepository,
            IAuditEventDAO auditory)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(RequestOrderedLineRequest message)
        {
            // A missing PosId or UserId on the sender makes .Value throw before the ticket is
            // loaded.
            var pos = this.posRepository.FindById(message.Sender.PosId.Value);
            var user = this.userRepository.FindById(message.Sender.UserId.Value);
            var ticket = this.ticketRepository.GetForModification(message.TicketId, requesterPosId: message.Sender.PosId);

            // The emptiness check runs before GetLineById, so an empty ticket is reported as empty
            // rather than reaching the line lookup.
            if (ticket.IsEmpty)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));
            }
            var line = ticket.GetLineById(message.LineId);
            
            On<PrinterFailedEvent>(x =>
            {
                FailWith<PrintError>(e => e.Message = x.ErrorMessage);
            });
            // Here the audit uses the ticket and line captured in this method, not a payload from
            // the event, so each raised event writes exactly one entry.
            On<OrderedItemsRequestedEvent>(x =>
                                           AuditOrderedItemsRequested(message, ticket, line));

            Ticket.RequestOrderedItems(pos, user, ticket, line.AsArray());

            return new RequestOrderedItemsResponse();
        }
        private void AuditOrderedItemsRequested(RequestOrderedLineRequest message, Ticket ticket, TicketLine line)
        {
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Preparation_RequestLine, message,
                                          ticket.GlobalId)
                                    .Text(Res.Msg.MSG_TICKET_REQUESTED_ORDERED_LINE, Audit.String(ticket),
                                                                                     Audit.String(line, false)));
            
        }
    }
}
