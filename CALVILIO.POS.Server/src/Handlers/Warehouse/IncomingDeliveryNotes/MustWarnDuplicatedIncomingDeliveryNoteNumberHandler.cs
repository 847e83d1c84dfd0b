/*
 * Tells the client whether to warn that a supplier document number is already used on an incoming
 * delivery note. The warning is raised only when the supplier has
 * WarnIfPurchaseDocumentAlreadyExists set and at least one note from that supplier carries the
 * same number.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class MustWarnDuplicatedIncomingDeliveryNoteNumberHandler : AutoCommitMessageHandler<MustWarnDuplicatedIncomingDeliveryNoteNumberRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly ISupplierRepository supplierRepository;

        public MustWarnDuplicatedIncomingDeliveryNoteNumberHandler(IIncomingDeliveryNoteRepository noteRepository, ISupplierRepository supplierRepository)
        {
            this.noteRepository = noteRepository;
            this.supplierRepository = supplierRepository;
        }

        protected override AbstractMessage Process(MustWarnDuplicatedIncomingDeliveryNoteNumberRequest request)
        {
            var supplier = supplierRepository.FindById(request.SupplierId);
            // Both lookups always run, but when the supplier flag is off the result is false
            // whatever notes are found. Example: flag on with one matching note gives true, and
            // flag off gives false.
            var notes = noteRepository.FindBySupplierReference(request.SupplierId, request.SupplierDocumentNumber);
            return new MustWarnDuplicatedIncomingDeliveryNoteNumberResponse
            {
                DocumentNumberExists = supplier.WarnIfPurchaseDocumentAlreadyExists && notes.Any(),
            };
        }
    }
}
