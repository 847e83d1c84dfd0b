/*
 * Stores an attachment on a purchase invoice. The handler loads the invoice, hands it and the
 * request's attachment to the attachment service, and then records an audit event naming the
 * invoice and the attachment's file name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;


namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class SavePurchaseInvoiceAttachmentHandler : AutoCommitMessageHandler<SavePurchaseInvoiceAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IAuditEventDAO auditory;

        public SavePurchaseInvoiceAttachmentHandler(IAttachmentService service, IPurchaseInvoiceRepository repository, IAuditEventDAO auditory)
        {
            this.service = service;
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SavePurchaseInvoiceAttachmentRequest request)
        {
            var invoice = repository.FindById(request.PurchaseInvoiceId);
            // The invoice entity is passed to the service rather than its id, so the id must
            // resolve here first.
            service.Set(invoice, request.Attachment);
            // The audit event is registered after Set, so an exception from Set means no event is
            // recorded.
            auditory.Register(Audit
                .Event(Bus.Security.DTOs.AuditEventType.PurchaseInvoice_AttachDocument, request)
                .Text(Res.Msg.MSG_PURCHASE_INVOICE_ATTACH_DOCUMENT, Audit.String(invoice), request.Attachment.FileName));

            return new SavePurchaseInvoiceAttachmentResponse();
        }
    }
}
