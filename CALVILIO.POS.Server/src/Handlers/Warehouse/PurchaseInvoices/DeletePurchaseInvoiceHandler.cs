/*
 * Deletes a purchase invoice together with all its attachments and records the deletion in the
 * audit log. The invoice is loaded, the user's rights over it are checked, and its attachments are
 * removed. Only then is the invoice itself deleted. The response is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class DeletePurchaseInvoiceHandler : AutoCommitMessageHandler<DeletePurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;
        private readonly IAttachmentService attachmentService;

        public DeletePurchaseInvoiceHandler(IPurchaseInvoiceRepository invoiceRepository
                                            , IAuditEventDAO auditory, IWarehouseDocumentService documentService
                                            , IAttachmentService attachmentService)
        {
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
            this.documentService = documentService;
            this.attachmentService = attachmentService;
        }

        protected override AbstractMessage Process(DeletePurchaseInvoiceRequest message)
        {
            // The invoice is looked up before the permission check, so a lookup failure for an
            // unknown id surfaces ahead of any authorisation error.
            var invoice = invoiceRepository.FindById(message.Id);

            documentService.AssertUserCanHandlePurchaseInvoice(message.Sender.UserId.Value, message.Id);

            // Attachments are removed before the invoice is deleted. This keeps the invoice
            // available to the attachment service while its attachments are cleared.
            attachmentService.RemoveAll(invoice);

            invoiceRepository.Delete(invoice);
            // Audit.String still works on the deleted invoice because the loaded object stays in
            // memory after the repository delete.
            auditory.Register(Audit.Event(AuditEventType.PurchaseInvoice_Delete, message)
                    .Text(Msg.MSG_PURCHASE_INVOICE_DELETED, Audit.String(invoice)));

            return new DeletePurchaseInvoiceResponse();
        }
    }
}
