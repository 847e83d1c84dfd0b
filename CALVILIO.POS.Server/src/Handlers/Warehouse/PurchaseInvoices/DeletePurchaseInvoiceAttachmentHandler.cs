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
        private readonly IPurchaseInvoiceRepository noteRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;

        public DeletePurchaseInvoiceAttachmentHandler(IAttachmentService service, IPurchaseInvoiceRepository noteRepository
                                                    , IAuditEventDAO auditory, IWarehouseDocumentService documentService)
        {
            this.service = service;
            this.noteRepository = noteRepository;
            this.auditory = auditory;
            this.documentService = documentService;
        }

        protected override AbstractMessage Process(DeletePurchaseInvoiceAttachmentRequest request)
        {
            documentService.AssertUserCanHandlePurchaseInvoice(request.Sender.UserId.Value, request.PurchaseInvoiceId);

            var note = noteRepository.FindById(request.PurchaseInvoiceId);

            service.Remove(note, request.Attachment);
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseInvoice_DeleteAttachedDocument, request)
                    .Text(Msg.MSG_PURCHASE_INVOICE_DELETE_ATTACHED_DOCUMENT, Audit.String(note)));

            return new DeletePurchaseInvoiceAttachmentResponse();
        }
    }
}
