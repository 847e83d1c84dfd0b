/*
 * Looks up a delivery note by its series and number and returns what a details view needs: the
 * note mapped for lists, the print previews its POS would produce for it, and the audit events
 * recorded for its ticket. The repository supplies the entity. The print batch factory builds a
 * batch for the note's POS, and the previews are taken from that batch. The audit DAO is queried
 * by the ticket's global id. An unknown series and number gives a response with no details instead
 * of an error.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DeliveryNotes
{
    public class GetDeliveryNoteDetailsBySerieAndNumberHandler : AutoCommitMessageHandler<GetDeliveryNoteDetailsBySerieAndNumberRequest>
    {
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;
        private readonly IMapper<DeliveryNote, DeliveryNoteInListDTO> noteMapper;
        private readonly IAuditEventDAO eventsDAO;

        public GetDeliveryNoteDetailsBySerieAndNumberHandler(IDeliveryNoteRepository deliveryNoteRepository, IPrintJobBatchFactory batchFactory,
                                             IMapper<PrintPreview, PrintPreviewDTO> previewMapper, IMapper<DeliveryNote, DeliveryNoteInListDTO> noteMapper, IAuditEventDAO eventsDAO)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.batchFactory = batchFactory;
            this.previewMapper = previewMapper;
            this.noteMapper = noteMapper;
            this.eventsDAO = eventsDAO;
        }

        protected override AbstractMessage Process(GetDeliveryNoteDetailsBySerieAndNumberRequest request)
        {
            DeliveryNote note = deliveryNoteRepository.FindBySerialNumber(request.Serie, request.Number);
            // This early return keeps the later note.Pos and note.Ticket accesses from running on
            // a null note; callers must check Details for null.
            if (note == null) return new GetDeliveryNoteDetailsBySerieAndNumberResponse();
            PrintPreview[] previews = batchFactory.Create(note.Pos, note).GetPrintPreview();
            // FindForTickets takes a collection, so the single global id is wrapped with AsArray.
            // ToArray materialises the events before the response is built.
            var auditEvents = eventsDAO.FindForTickets(note.Ticket.GlobalId.AsArray()).ToArray();
            return new GetDeliveryNoteDetailsBySerieAndNumberResponse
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
