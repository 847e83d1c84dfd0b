/*
 * Returns the editable DTO of one incoming delivery note after checking that the sender may handle
 * it. The note is loaded read-only inside a transaction that is rolled back, because only reads
 * happen and nothing is to be saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class EditIncomingDeliveryNoteHandler : AbstractMessageHandler<EditIncomingDeliveryNoteRequest>
    {
        private readonly IIncomingDeliveryNoteRepository repository;
        private readonly IWarehouseDocumentService service;
        private readonly IIncomingDeliveryNoteForEditionMapper mapper;

        public EditIncomingDeliveryNoteHandler(IIncomingDeliveryNoteRepository repository,
            IIncomingDeliveryNoteForEditionMapper mapper,
            IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        public override AbstractMessage Handle(EditIncomingDeliveryNoteRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var note = repository.GetForReadOnly(message.Id);
                service.AssertUserCanHandleIncomingDeliveryNote(message.Sender.UserId.Value, message.Id);
                var dto = mapper.Map(note, message.Sender.UserId.Value);
                // The rollback comes before the return, but the DTO already holds the mapped
                // values, so the response carries them unaffected.
                transaction.Rollback();
                return new EditIncomingDeliveryNoteResponse
                {
                    Data = dto,
                };
            }
        }
    }
}
