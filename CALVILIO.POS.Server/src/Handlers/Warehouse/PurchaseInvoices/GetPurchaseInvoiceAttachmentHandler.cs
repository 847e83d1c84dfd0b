/*
 * Fetches a purchase invoice's attachments. The invoice is loaded by id, and the attachment
 * service is asked for its attachments with PurchaseInvoice as the type argument.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;


namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class GetPurchaseInvoiceAttachmentHandler : AutoCommitMessageHandler<GetPurchaseInvoiceAttachmentRequest>
    {
        private readonly IAttachmentService attachmentService;
        private readonly IPurchaseInvoiceRepository invoiceRepository;

        public GetPurchaseInvoiceAttachmentHandler(IAttachmentService attachmentService, IPurchaseInvoiceRepository invoiceRepository) 
        {
            this.attachmentService = attachmentService;
            this.invoiceRepository = invoiceRepository;
        }

        protected override AbstractMessage Process(GetPurchaseInvoiceAttachmentRequest request)
        {
            // The loaded invoice is passed on without a null check. How an unknown id behaves is
            // therefore decided by FindById and the attachment service.
            PurchaseInvoice invoice = invoiceRepository.FindById(request.PurchaseInvoiceId);
            // The service's result is returned as is, with no filtering or conversion in this
            // handler.
            return new GetPurchaseInvoiceAttachmentResponse()
            {
                Attachments = attachmentService.Get<PurchaseInvoice>(invoice)
            };
        }
    }
}
