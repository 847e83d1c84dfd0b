/*
 * Reverses the accounting of a purchase invoice. The handler loads the invoice by id, calls
 * UndoAccount on the entity, records an audit event with the invoice's text and details, and
 * returns the invoice mapped back to its editing DTO for the sender.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class UndoAccountPurchaseInvoiceHandler : AutoCommitMessageHandler<UndoAccountPurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper;
        private readonly IAuditEventDAO audit;

        public UndoAccountPurchaseInvoiceHandler(IPurchaseInvoiceRepository repository,
            IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper,
            IAuditEventDAO audit)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.audit = audit;
        }

        protected override AbstractMessage Process(UndoAccountPurchaseInvoiceRequest request)
        {
            var invoice = repository.FindById(request.PurchaseInvoiceId);

            // Any exception from UndoAccount leaves the handler before the audit event is
            // registered.
            invoice.UndoAccount();

            // The audit details are captured after UndoAccount, so they record the invoice's state
            // after the undo.
            audit.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseInvoice_UndoAccount, request)
                .Text(Res.Msg.MSG_PURCHASE_INVOICE_ACCOUNT_UNDONE, Audit.String(invoice))
                .Details(Audit.Details(invoice)));
            
            // The returned DTO is mapped from the same modified entity, so the client sees the
            // post-undo state without reloading.
            return new UndoAccountPurchaseInvoiceResponse()
            {
                Data = mapper.Map(invoice, request.Sender.UserId.Value),
            };
        }
    }
}
