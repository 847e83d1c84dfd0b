/*
 * Removes one attachment from a purchase invoice and records the removal in the audit log. The
 * user's rights over the invoice are checked first. The invoice is then loaded, and the attachment
 * service removes the requested attachment from it. An audit event names the invoice, and an empty
 * response confirms success.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class DeletePurchaseInvoiceAttachmentHandler : AutoCommitMessageHandler<DeletePurchaseInvoiceAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;

        public DeletePurchaseInvoiceAttachmentHandler(IAttachmentService service, IPurchaseInvoiceRepository invoiceRepository
                                                    , IAuditEventDAO auditory, IWarehouseDocumentService documentService)
        {
            this.service = service;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
            this.documentService = documentService;
        }

        protected override AbstractMessage Process(DeletePurchaseInvoiceAttachmentRequest request)
        {
            // This check comes before the repository lookup and the removal, so an unauthorised
            // request changes nothing.
            documentService.AssertUserCanHandlePurchaseInvoice(request.Sender.UserId.Value, request.PurchaseInvoiceId);

            var invoice = invoiceRepository.FindById(request.PurchaseInvoiceId);

            // The attachment is passed as sent in the request. Any matching or validation of it is
            // left to the attachment service.
            service.Remove(invoice, request.Attachment);
            // Unlike the accounting audit, this event carries only text with the invoice
            // description and no details.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseInvoice_DeleteAttachedDocument, request)
                    .Text(Msg.MSG_PURCHASE_INVOICE_DELETE_ATTACHED_DOCUMENT, Audit.String(invoice)));

            return new DeletePurchaseInvoiceAttachmentResponse();
        }
    }
}
