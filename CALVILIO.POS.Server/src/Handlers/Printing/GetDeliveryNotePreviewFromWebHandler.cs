/*
 * Returns print previews of a stored delivery note for a web request. The note is loaded by id, a
 * print job batch is built for the POS the note belongs to with no content replacement (null), and
 * each preview of that batch is mapped to a DTO.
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
    public class GetDeliveryNotePreviewFromWebHandler : AutoCommitMessageHandler<GetDeliveryNotePreviewFromWebRequest>
    {
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper;

        public GetDeliveryNotePreviewFromWebHandler(
            IDeliveryNoteRepository deliveryNoteRepository, IPrintJobBatchFactory batchFactory,
            IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
        }

        /// <summary>
        /// The batch uses note.Pos, not the sender's POS as GetDeliveryNotePreviewHandler does, so
        /// this request needs no sender POS id.
        /// </summary>
        protected override AbstractMessage Process(GetDeliveryNotePreviewFromWebRequest request)
        {
            // cargo el albarán del origen
            var note = deliveryNoteRepository.FindById(request.DeliveryNoteId);

            // creo el lote de impresión
            var job = batchFactory.Create(note.Pos, note, null);
            // A batch can yield several previews, so the response is an array with one DTO per
            // preview, in the order the batch returns them.
            var previews = job.GetPrintPreview();

            return new GetDeliveryNotePreviewFromWebResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
