/*
 * Returns the print previews of a ticket, found by its global id, for a web request. The preview
 * provider does the lookup and rendering, and the handler only maps each preview to a DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetDocumentPreviewFromWebHandler : AutoCommitMessageHandler<GetDocumentPreviewFromWebRequest>
{
    private readonly IDocumentPreviewProvider previewProvider;
    private readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;

    public GetDocumentPreviewFromWebHandler(IMapper<PrintPreview, PrintPreviewDTO> mapper,
        IDocumentPreviewProvider previewProvider)
    {
        this.mapper = mapper;
        this.previewProvider = previewProvider;
    }

    protected override AbstractMessage Process(GetDocumentPreviewFromWebRequest request)
    {
        // An empty Maybe is passed for the POS, so the provider receives no POS from this request
        // and works from the ticket id alone.
        return new GetDocumentPreviewFromWebResponse
        {
            Previews = previewProvider.GetPreviews(request.TicketGlobalId, CALVILIO.POS.Common.Maybe<Domain.Restaurant.PosBase>.Empty).Select(mapper.Map).ToArray()
        };
    }
}
