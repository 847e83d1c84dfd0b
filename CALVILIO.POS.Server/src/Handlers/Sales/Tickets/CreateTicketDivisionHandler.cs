/*
 * Starts splitting a ticket into parts. The ticket is loaded read-only and rejected if it is
 * frozen or carries loyalty information. It is then mapped to a ticket DTO and handed to the split
 * ticket service, and the division the service builds is returned as a DTO. Nothing in this
 * handler modifies or saves the ticket.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.POS.Server.Services;


    public class CreateTicketDivisionHandler : AutoCommitMessageHandler<CreateTicketDivisionRequest> {

        private readonly ISplitTicketService service;

        private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;

        private readonly ITicketRepository repository;

        public CreateTicketDivisionHandler(ISplitTicketService service, ITicketRepository repository, IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper) {
            this.service = service;
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateTicketDivisionRequest request) {
            Ticket ticket = this.repository.GetForReadOnly(request.TicketId);

            // Both checks run before any division is built, so a rejected ticket never reaches the
            // split service.
            if (ticket.IsFrozen) {
                throw new FrozenTicketException(ticket.Id);
            }

            if (ticket.HasLoyaltyInfo) {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_WITH_LOYALTY_INFO_CANNOT_BE_DIVIDED));
            }

            // The division is built from the mapped ticket DTO, not from the domain ticket.
            var ticketDivision = this.service.CreateDivision(this.mapper.Map(ticket));
            return new CreateTicketDivisionResponse() {
                Division = ticketDivision.ToDTO()
            };
        }
    }
}
