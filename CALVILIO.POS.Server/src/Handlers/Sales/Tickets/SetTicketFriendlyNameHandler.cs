/*
 * Sets a ticket's friendly name, records an audit event with the new name, and returns the ticket
 * mapped to a TicketDTO so the sender gets its updated state.
 */
using System;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketFriendlyNameHandler: AutoCommitMessageHandler<SetTicketFriendlyNameRequest>
    {
        private readonly ITicketRepository ticketRepository;

        /// <summary>
        /// Turns the changed domain Ticket into the TicketDTO sent back in the response.
        /// </summary>
        private readonly IMapper<Ticket, TicketDTO> mapper;
        private readonly IAuditEventDAO auditory;

        public SetTicketFriendlyNameHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory, IMapper<Ticket, TicketDTO> mapper)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketFriendlyNameRequest request)
        {
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);

            ticket.SetFriendlyName(request.Name);

            auditory.Register(Audit.Event(AuditEventType.Ticket_SetFriendlyName, request, ticket.GlobalId)
                .Text(Msg.MSG_TICKET_FRIENDLY_NAME_ESTABLISHED, Audit.String(ticket), request.Name));

            // Mapping runs after SetFriendlyName, so the returned DTO already carries
            // request.Name.
            return new SetTicketFriendlyNameResponse { Ticket = mapper.Map(ticket) };
        }

    }
}
