/*
 * Builds a preview of the kitchen preparation summary for the requested tickets. Process resolves
 * the sender's point of sale and user, then wraps each ticket in a PreparedTicket that holds only
 * its lines with status New. The kitchen command factory turns these into a preparation summary,
 * and the summary produces previews through the printing service. If there is exactly one preview,
 * it is mapped into the response; if there are none, the response is empty.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class GetPreparationSummaryPreviewHandler : AutoCommitMessageHandler<GetPreparationSummaryPreviewRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IKitchenCommandFactory commandFactory;
        private readonly IKitchenPrintingService printingService;
        private readonly IMapper<CALVILIO.POS.Domain.Printing.PrintPreview, PrintPreviewDTO> mapper;

        public GetPreparationSummaryPreviewHandler(
            ITicketRepository ticketRepository,
            IKitchenCommandFactory commandFactory,
            IPosRepository posRepository,
            IUserRepository userRepository,
            IKitchenPrintingService printingService,
            IMapper<CALVILIO.POS.Domain.Printing.PrintPreview, PrintPreviewDTO> mapper)
        {
            this.ticketRepository = ticketRepository;
            this.commandFactory = commandFactory;
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.printingService = printingService;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetPreparationSummaryPreviewRequest request)
        {
            // The sender's PosId and UserId must be set, because Nullable.Value throws
            // InvalidOperationException when they are null.
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
            var user = this.userRepository.FindById(request.Sender.UserId.Value);
            // The query is deferred, so both Any and the factory run it, and each run fetches the
            // tickets from the repository again.
            var tickets =
                request.TicketIds.Select(id => this.ticketRepository.GetForReadOnly(id)).Select(
                    ticket =>
                    new CALVILIO.POS.Domain.Ordering.PreparedTicket(
                        ticket,
                        from line in ticket.Lines
                        where line.Status == CALVILIO.POS.Common.Ordering.TicketLineStatus.New
                        select CALVILIO.POS.Domain.Ordering.PreparedLine.All(line)));

            // Happens only when TicketIds is empty.
            if (!tickets.Any())
            {
                return new GetPreparationSummaryPreviewResponse();
            }

            var previews = this.commandFactory.CreatePreparationSummary(tickets, pos, user).GetPreviews(this.printingService);

            if (!previews.Any())
            {
                return new GetPreparationSummaryPreviewResponse();
            }

            // Single expects exactly one preview, and more than one throws
            // InvalidOperationException.
            return new GetPreparationSummaryPreviewResponse { Preview = this.mapper.Map(previews.Single()) };
        }
    }
}
