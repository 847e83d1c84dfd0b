/*
 * Records that a delivery note was printed without printing it. The note is loaded by id, its
 * Printed method updates it, and an empty response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class MarkDeliveryNoteAsPrintedHandler : AutoCommitMessageHandler<MarkDeliveryNoteAsPrintedRequest>
    {
        readonly IDeliveryNoteRepository deliveryNoteRepository;

        public MarkDeliveryNoteAsPrintedHandler(IDeliveryNoteRepository deliveryNoteRepository)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
        }

        protected override AbstractMessage Process(MarkDeliveryNoteAsPrintedRequest request)
        {
            var deliveryNote = deliveryNoteRepository.FindById(request.DeliveryNoteId);
            deliveryNote.Printed();

            // The response carries no data; its arrival is the only signal of success.
            return new MarkDeliveryNoteAsPrintedResponse();
        }
    }
}
