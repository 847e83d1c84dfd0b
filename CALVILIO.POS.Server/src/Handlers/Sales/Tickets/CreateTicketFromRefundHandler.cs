/*
 * Opens a new ticket for refunding an existing invoice. The invoice and the sender's POS and user
 * are loaded, and the handler checks that the invoice's training status matches whether the user
 * is a trainee. The ticket factory then builds a refund ticket for the POS's current business day.
 * The ticket is saved and returned mapped to a ticket DTO.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;


    public class CreateTicketFromRefundHandler : AutoCommitMessageHandler<CreateTicketFromRefundRequest> {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly Domain.Factories.ITicketFactory ticketFactory;

        private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;
        private readonly ITicketRepository ticketRepository;
        private readonly ISerieRepository serieRepository;

        public CreateTicketFromRefundHandler(IInvoiceRepository invoiceRepository, Domain.Factories.ITicketFactory ticketFactory, IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper, IUserRepository userRepository, IPosRepository posRepository, ITicketRepository ticketRepository, ISerieRepository serieRepository) {
            this.invoiceRepository = invoiceRepository;

            this.ticketFactory = ticketFactory;
            this.mapper = mapper;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.ticketRepository = ticketRepository;
            this.serieRepository = serieRepository;
        }

        protected override AbstractMessage Process(CreateTicketFromRefundRequest request) {
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
            var user = this.userRepository.FindById(request.Sender.UserId.Value);
            // Training invoices may only be handled by trainee users, and regular invoices only by
            // non-trainees. IsForTraining is given the series repository to reach its answer. If
            // Ensure fails, no ticket is created or saved.
            CALVILIO.Common.DBC.Check.Ensure(invoice.IsForTraining(this.serieRepository) == user.IsTrainee, "No se puede devolver parcialmente una factura de formación con un usuario que no es de formación o viceversa.");

            // The ticket is tied to the business day reported by the POS, along with the POS, the
            // user and the invoice being refunded.
            var ticket = this.ticketFactory.CreateTicketForRefund(pos.GetBusinessDay(), pos, user, invoice);
            // The ticket is saved before the response is built, so the id in the returned DTO
            // refers to a stored ticket. DeleteTicketFromRefundHandler removes such a ticket when
            // it is not frozen.
            this.ticketRepository.Save(ticket);
            return new CreateTicketFromRefundResponse() {
                Ticket = this.mapper.Map(ticket)
            };
        }
    }
}
