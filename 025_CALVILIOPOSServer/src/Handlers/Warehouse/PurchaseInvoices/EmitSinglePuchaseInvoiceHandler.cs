using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class EmitSinglePuchaseInvoiceHandler : AutoCommitMessageHandler<EmitSinglePurchaseInvoiceRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPaymentMethodRepository methodReposistory;
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;

        public EmitSinglePuchaseInvoiceHandler(IIncomingDeliveryNoteRepository noteRepository
                , IPaymentMethodRepository methodReposistory, IPurchaseInvoiceRepository invoiceRepository
                , IAuditEventDAO auditory)
        {
            this.noteRepository = noteRepository;
            this.methodReposistory = methodReposistory;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
        }
    }
}
