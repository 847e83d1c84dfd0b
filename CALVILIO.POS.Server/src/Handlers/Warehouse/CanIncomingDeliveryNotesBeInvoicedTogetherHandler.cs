using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    /// <summary>
    /// Holds only the delivery note repository; it defines no Process override of its own.
    /// </summary>
    public class CanIncomingDeliveryNotesBeInvoicedTogetherHandler : AutoCommitMessageHandler<CanIncomingDeliveryNotesBeInvoicedTogetherRequest>
    {
        private readonly IIncomingDeliveryNoteRepository repository;

        public CanIncomingDeliveryNotesBeInvoicedTogetherHandler(IIncomingDeliveryNoteRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanIncomingDeliveryNotesBeInvoicedTogetherRequest request)
        {
            var notes = repository.FindByIds(request.NoteIds).ToArray();
            // The rules PurchaseInvoice.SetDeliveryNotes enforces: one supplier, warehouses with the
            // same fiscal info and purchase invoice serie, and notes that are confirmed or already
            // belong to the invoice they are being added to.
            return new CanIncomingDeliveryNotesBeInvoicedTogetherResponse
            {
                CanBeInvoiced = notes.GroupBy(x => x.Supplier).Count() <= 1
                    && PurchaseInvoice.AllWarehousesHasSameFiscalInfo(notes)
                    && PurchaseInvoice.AllWarehousesHasSamePurchaseInvoiceSerie(notes)
                    && notes.All(x => x.Status == IncomingDeliveryNoteStatus.Confirmed || (x.Invoice != null && x.Invoice.Id == request.InvoiceId))
            };
        }
    }
}
