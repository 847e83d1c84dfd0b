/*
 * Builds an editable copy of an existing incoming delivery note without saving anything. The note
 * is read and the sender's access is checked. The mapped DTO is then stripped of its identity and
 * links, so the client receives it as a fresh draft. Every change is made on the DTO only, and the
 * domain note is loaded read-only and never modified. The explicit transaction wraps the reads and
 * is committed before the response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class DuplicateIncomingDeliveryNoteHandler : AbstractMessageHandler<DuplicateIncomingDeliveryNoteRequest>
    {
        readonly IIncomingDeliveryNoteRepository repository;
        readonly IIncomingDeliveryNoteForEditionMapper mapper;
        readonly IWarehouseDocumentService service;

        public DuplicateIncomingDeliveryNoteHandler(IIncomingDeliveryNoteRepository repository, IIncomingDeliveryNoteForEditionMapper mapper, IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        public override AbstractMessage
            Handle(DuplicateIncomingDeliveryNoteRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var incomingDeliveryNote = repository.GetForReadOnly(message.Id);
                service.AssertUserCanHandleIncomingDeliveryNote(message.Sender.UserId.Value, message.Id);
                var incomingDeliveryNoteForEditionDuplicated = mapper.Map(incomingDeliveryNote, message.Sender.UserId.Value);
                // Zero Ids mark the note and each of its lines (reset below) as not yet persisted,
                // so saving the copy creates new records instead of overwriting the source.
                incomingDeliveryNoteForEditionDuplicated.Id = default(int);
                incomingDeliveryNoteForEditionDuplicated.SupplierDocumentNumber = incomingDeliveryNoteForEditionDuplicated.SupplierDocumentNumber.GetCopyOfText();
                incomingDeliveryNoteForEditionDuplicated.Lines.Each(x =>
                {
                    x.Id = default(int);
                    // Each line loses its purchase order line id and reference, so the copy is not
                    // tied to the purchase order lines the source was received against.
                    x.PurchaseOrderLineId = default(int?);
                    x.PurchaseOrderReference = string.Empty;
                });
                // The invoice link, serial number and status are reset, so the copy starts as a
                // Draft with no invoice and an empty serial number.
                incomingDeliveryNoteForEditionDuplicated.InvoiceId = default(int);
                incomingDeliveryNoteForEditionDuplicated.InvoiceDocumentNumber = string.Empty;
                incomingDeliveryNoteForEditionDuplicated.SerialNumber = new POS.Bus.Sales.Tickets.DTOs.SerialNumberDTO();
                incomingDeliveryNoteForEditionDuplicated.Status = IncomingDeliveryNoteStatus.Draft;
                transaction.Commit();
                return new DuplicateIncomingDeliveryNoteResponse
                {
                    Data = incomingDeliveryNoteForEditionDuplicated,
                };
            }
        }
    }
}
