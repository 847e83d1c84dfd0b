/*
 * Gathers what an auditor sees for one ticket: its audit events and a print preview of the
 * document. The events come from the audit DAO for the single ticket id. The preview comes from
 * the preview provider with no point of sale given, and the first preview is mapped to a DTO.
 */
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;


using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;


using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetDocumentAuditDetailsHandler : AutoCommitMessageHandler<GetDocumentAuditDetailsRequest>
    {
        private readonly IAuditEventDAO dao;
        private readonly IMapper<PrintPreview,PrintPreviewDTO> mapper;
        private readonly IDocumentPreviewProvider previewProvider;

        public GetDocumentAuditDetailsHandler
        (
            IAuditEventDAO dao ,
            IMapper<PrintPreview,PrintPreviewDTO> mapper,
            IDocumentPreviewProvider previewProvider
        
        )
        {
            this.dao = dao;
            this.mapper = mapper;
            this.previewProvider = previewProvider;
        }

        protected override AbstractMessage Process(GetDocumentAuditDetailsRequest request)
        {
            // AsArray wraps the one id so the DAO's lookup for many tickets can be reused.
            var events = dao.FindForTickets(request.TicketGlobalId.AsArray()).ToArray();
            PrintPreviewDTO preview = null;
        
            // A TicketNotFoundException from the preview provider is swallowed so the events still
            // come back, and PrintPreview then stays null. Other exceptions propagate.
            try
            {
            // Only the first preview is kept when the provider returns several.
            preview = previewProvider.GetPreviews(request.TicketGlobalId, Maybe<PosBase>.Empty).Select(mapper.Map).First();
            }
            catch (TicketNotFoundException) { }

            return new GetDocumentAuditDetailsResponse
            {
                Events = events,
                PrintPreview = preview
            };
            
        }
    }
}
