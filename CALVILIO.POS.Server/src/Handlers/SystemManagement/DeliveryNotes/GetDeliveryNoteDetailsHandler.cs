/*
 * Builds the details view of a delivery note chosen by its id: the note mapped for lists, the
 * print previews generated for it, and the audit events of its ticket. The steps are the same as
 * in the series-and-number lookup and differ only in how the note is found. An id that matches no
 * note gives a response whose Details is left unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DeliveryNotes
{
    public class GetDeliveryNoteDetailsHandler : AutoCommitMessageHandler<GetDeliveryNoteDetailsRequest>
    {
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;
        private readonly IMapper<DeliveryNote, DeliveryNoteInListDTO> noteMapper;
        private readonly IAuditEventDAO eventsDAO;

        public GetDeliveryNoteDetailsHandler(IDeliveryNoteRepository deliveryNoteRepository, IPrintJobBatchFactory batchFactory, 
                                             IMapper<PrintPreview, PrintPreviewDTO> previewMapper, IMapper<DeliveryNote, DeliveryNoteInListDTO> noteMapper, IAuditEventDAO eventsDAO)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.batchFactory = batchFactory;
            this.previewMapper = previewMapper;
            this.noteMapper = noteMapper;
            this.eventsDAO = eventsDAO;
        }

        protected override AbstractMessage Process(GetDeliveryNoteDetailsRequest request)
        {
            DeliveryNote note = deliveryNoteRepository.FindById(request.DeliveryNoteId);
            // This return must come before any use of note.Pos or note.Ticket below; the client
            // gets an empty response, not a fault.
            if (note == null) return new GetDeliveryNoteDetailsResponse();
            // The batch is built from the note's own POS together with the note, and only its
            // print previews are taken from it.
            PrintPreview[] previews = batchFactory.Create(note.Pos, note).GetPrintPreview();
            // Audit events are matched on the global id of the note's ticket. The id is wrapped as
            // a one-item array because FindForTickets takes a set of ids.
            var auditEvents = eventsDAO.FindForTickets(note.Ticket.GlobalId.AsArray()).ToArray();
            return new GetDeliveryNoteDetailsResponse
                       {
                           Details = new DeliveryNoteDetailsDTO
                                         {
                                             DeliveryNote = noteMapper.Map(note),
                                             Previews = previews.Select(previewMapper.Map).ToArray(),
                                             AuditEvents = auditEvents
                                         }
                       };
        }
    }
}
