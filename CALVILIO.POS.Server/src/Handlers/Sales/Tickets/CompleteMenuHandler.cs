/*
 * Completes the menu on a ticket and returns the updated ticket. The ticket is loaded for
 * modification with the sender's POS id, and CompleteMenu runs with the sale format repository. An
 * audit event describing the ticket is then registered, and the ticket is mapped to a DTO for the
 * response.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Domain.Repositories;

    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.POS.Server.Services;

    using CALVILIO.POS.Common.Localization;

    public class CompleteMenuHandler : AutoCommitMessageHandler<CompleteMenuRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<Domain.Ordering.Ticket, TicketDTO> ticketMapper;

        public CompleteMenuHandler(ITicketRepository ticketRepository, ISaleFormatRepository saleFormatRepository, IAuditEventDAO auditory, IMapper<Domain.Ordering.Ticket, TicketDTO> ticketMapper)
        {
            this.ticketRepository = ticketRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.auditory = auditory;
            this.ticketMapper = ticketMapper;
        }

        protected override AbstractMessage Process(CompleteMenuRequest request)
        {
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);

            // The ticket receives the sale format repository and performs the completion itself;
            // the handler only loads, audits and maps.
            ticket.CompleteMenu(saleFormatRepository);

            auditory.Register(Audit.Event(AuditEventType.Ticket_CompleteMenu, request, ticket.GlobalId)
                .Text(Res.Msg.MSG_TICKET_COMPLETE_MENU, Audit.String(ticket)));

            // Mapping happens after CompleteMenu, so the returned DTO reflects the completed menu.
            return new CompleteMenuResponse() {Ticket = ticketMapper.Map(ticket)};
        }
    }
}
