/*
 * Builds every print preview of a ticket as the requesting terminal would print it. The terminal
 * and the ticket are loaded, the ticket read-only. The batch factory then builds a batch with both
 * boolean options set, and each of its previews is mapped to a DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetTicketPreviewHandler : AutoCommitMessageHandler<GetTicketPreviewRequest>
    {
        readonly IPrintJobBatchFactory batchFactory;
        readonly ITicketRepository ticketRepository;
        readonly IPosRepository posRepository;
        readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;

        public GetTicketPreviewHandler(
            IPrintJobBatchFactory batchFactory,
            ITicketRepository ticketRepository,
            IPosRepository posRepository,
            IMapper<PrintPreview, PrintPreviewDTO> mapper)
        {
            this.batchFactory = batchFactory;
            this.ticketRepository = ticketRepository;
            this.posRepository = posRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetTicketPreviewRequest request)
        {
            // Reading PosId.Value throws InvalidOperationException if the sender has no terminal
            // id.
            var terminal = posRepository.FindById(request.Sender.PosId.Value);
            var ticket = ticketRepository.GetForReadOnly(request.TicketId);
            // Both boolean options are passed as true. The invoice preview handler calls a
            // different overload with a single false.
            var printBatch = batchFactory.Create(terminal, ticket, true, true);
            var previews = printBatch.GetPrintPreview();

            // One DTO per preview, kept in the order the batch returns them.
            return new GetTicketPreviewResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
