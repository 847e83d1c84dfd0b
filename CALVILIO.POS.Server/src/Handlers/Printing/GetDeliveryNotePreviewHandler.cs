/*
 * Returns print previews of a delivery note as built for the POS that sent the request. The POS is
 * taken from the sender and the note is loaded by id. A print job batch made from both, with no
 * content replacement, yields the previews, which are mapped to DTOs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetDeliveryNotePreviewHandler : AutoCommitMessageHandler<GetDeliveryNotePreviewRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IDeliveryNoteRepository noteRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper;

        public GetDeliveryNotePreviewHandler(
            IDeliveryNoteRepository noteRepository, IPosRepository posRepository,
            IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper, IPrintJobBatchFactory batchFactory)
        {
            this.noteRepository = noteRepository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        /// <summary>
        /// The batch is built for the sender's POS, which may differ from the POS the note belongs
        /// to. Sender.PosId must have a value, or .Value throws before any note is loaded.
        /// </summary>
        protected override AbstractMessage Process(GetDeliveryNotePreviewRequest message)
        {
            // cargo el pos
            var pos = posRepository.FindById(message.Sender.PosId.Value);

            // cargo el albarán del origen
            var note = noteRepository.FindById(message.DeliveryNoteId);

            // creo el lote de impresión
            var job = batchFactory.Create(pos, note, null);
            // Each preview in the batch becomes one DTO, so a single note can produce several
            // entries in the response.
            var previews = job.GetPrintPreview();

            return new GetDeliveryNotePreviewResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
