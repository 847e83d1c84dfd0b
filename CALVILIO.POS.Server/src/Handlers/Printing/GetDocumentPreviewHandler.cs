/*
 * Answers a document preview request by mapping each preview that the preview provider returns
 * into a DTO. Process first loads the sending POS by its id, then asks the provider for the
 * previews of the requested ticket global id at that POS.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetDocumentPreviewHandler : AutoCommitMessageHandler<GetDocumentPreviewRequest>
    {
        private readonly IDocumentPreviewProvider previewProvider;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;
        private readonly IPosRepository posRepository;

        public GetDocumentPreviewHandler(IMapper<PrintPreview, PrintPreviewDTO> mapper, IDocumentPreviewProvider previewProvider, IPosRepository posRepository)
        {
            this.previewProvider = previewProvider;
            this.posRepository = posRepository;
            this.mapper = mapper;
        }


        protected override AbstractMessage Process(GetDocumentPreviewRequest message)
        {
            // The request is expected to carry the sender's POS id. The previews are produced for
            // that terminal, not for whichever POS issued the ticket.
            var pos = posRepository.FindById(message.Sender.PosId.Value);
            // ToArray runs the provider query and the mapping here, inside Process, so the
            // response holds a finished array and not a deferred sequence.
            var previews = previewProvider.GetPreviews(message.TicketGlobalId, pos)
                .Select(mapper.Map)
                .ToArray();

            return new GetDocumentPreviewResponse { Previews = previews };
        }

    }
}
