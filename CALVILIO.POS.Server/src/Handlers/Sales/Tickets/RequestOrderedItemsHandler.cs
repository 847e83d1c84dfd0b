/*
 * Handles a request to send the ordered items of one or more tickets to preparation under a given
 * preparation order. Process first loads the sending point of sale, the user and the preparation
 * order. It then loads each ticket for modification on behalf of the sender's point of sale and
 * rejects the request when every ticket is empty. All the tickets then go to
 * Ticket.RequestOrderedItems. A printer failure raised along the way becomes a PrintError result,
 * and each ticket the domain reports as prepared gets its own audit record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class RequestOrderedItemsHandler : AutoCommitMessageHandler<RequestOrderedItemsRequest>
    {        
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPreparationOrderRepository preparationOrderRepository;

        public RequestOrderedItemsHandler(
            ITicketRepository ticketRepository,
            IPosRepository posRepository,
            IUserRepository userRepository,
            IAuditEventDAO auditory,
            IPreparationOrderRepository preparationOrderRepository)
        {
            this.ticketRepository = ticketRepository;
            this.preparationOrderRepository = preparationOrderRepository;
            this.auditory = auditory;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(RequestOrderedItemsRequest message)
        {
            // The sender must carry both a PosId and a UserId, because .Value on a null nullable
            // throws InvalidOperationException before any ticket is loaded.
            var pos = this.posRepository.FindById(message.Sender.PosId.Value);
            var user = this.userRepository.FindById(message.Sender.UserId.Value);
            var preparationOrder = this.preparationOrderRepository.FindById(message.PreparationOrderId);
            // ToArray runs every lookup here, so all tickets are loaded before the emptiness check
            // and the domain call, and the lookups are not repeated each time the sequence is
            // enumerated.
            var tickets = message.TicketIds.Select(id => this.ticketRepository.GetForModification(id, requesterPosId: message.Sender.PosId)).ToArray();
            // The request fails only when all tickets are empty. With ids {A, B, C} where only B
            // has lines, processing goes on and all three tickets are passed to the domain. An
            // empty TicketIds list also makes All return true, so it is rejected the same way.
            if (tickets.All(x => x.IsEmpty))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));
            }
            // Both event callbacks are registered before Ticket.RequestOrderedItems is called,
            // which is the call whose events they react to.
            On<PrinterFailedEvent>(x =>
            {
                FailWith<PrintError>(e => e.Message = x.ErrorMessage);
            });
            On<OrderedItemsRequestedEvent>(x =>
                                           AuditOrderedItemsRequested(message, x.PreparedTickets, preparationOrder));
            
            Ticket.RequestOrderedItems(pos, user, preparationOrder, tickets);

            return new RequestOrderedItemsResponse();
        }
        /// <summary>
        /// Writes one Preparation_RequestCourses audit entry for each prepared ticket the event
        /// carries, filed under that ticket's global id and naming the preparation order. Tickets
        /// that are absent from PreparedTickets get no entry.
        /// </summary>
        private void AuditOrderedItemsRequested(RequestOrderedItemsRequest message, IEnumerable<PreparedTicket> preparedTickets, PreparationOrder preparationOrder)
        {
            foreach (var preparedTicket in preparedTickets)
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Preparation_RequestCourses, message,
                                              preparedTicket.Ticket.GlobalId)
                                      .Text(Res.Msg.MSG_TICKET_REQUESTED_ORDERED_ITEMS, Audit.String(preparedTicket.Ticket),
                                                                                        Audit.String(preparationOrder)));
            }
        }
    }
}
