/*
 * Marks the documents listed in an integration request as processed. All documents get one date:
 * the request's date, or the current time truncated to seconds. Each document is looked up by
 * series and number through the invoice repository. A document not yet processed is processed with
 * that date, and one already processed is left as it is. Any exception is logged and returned as a
 * failed response with its message, so callers get a response object instead of an exception.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using log4net;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProcessDocumentsService : IProcessDocumentsService
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository;
        private readonly IPurchaseInvoiceRepository purchaseInvoiceRepository;
        private readonly ISerieRepository serieRepository;
        private readonly ILog log;

        public ProcessDocumentsService(ISerieRepository serieRepository,
            IInvoiceRepository invoiceRepository, ISalesOrderRepository salesOrderRepository,
            IDeliveryNoteRepository deliveryNoteRepository, ILog log, IPurchaseOrderRepository purchaseOrderRepository,
            IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository, IPurchaseInvoiceRepository purchaseInvoiceRepository)
        {
            this.serieRepository = serieRepository;
            this.invoiceRepository = invoiceRepository;
            this.salesOrderRepository = salesOrderRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.log = log;
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.incomingDeliveryNoteRepository = incomingDeliveryNoteRepository;
            this.purchaseInvoiceRepository = purchaseInvoiceRepository;
        }

        public ProcessDocumentsResponse Process(ProcessDocumentsRequest request)
        {
            try
            {
                DateTime date = request.Date ?? SystemTime.NowTruncToSeconds();
                // Documents are handled in order, and an exception stops the loop, so documents
                // after the failing one are not touched. FindBySerialNumber is passed as the
                // lookup, which fixes the generic document type.
                request.Documents.Each(doc => Process(doc, invoiceRepository.FindBySerialNumber, date));
                return new ProcessDocumentsResponse { Success = true };
            }
            catch (Exception ex)
            {
                log.Error("No se pudo procesar el documento", ex);
                // The response carries only the exception's own message. The exception itself goes
                // to the log.
                return new ProcessDocumentsResponse { Success = false, ErrorMessage = ex.Message };
            }
        }

        private void Process<T>(CALVILIO.POS.Bus.IntegrationServices.DTOs.DocumentToProcessDTO doc, Func<string, int, T> getDocument, DateTime now)
            where T : IProcessableDocument
        {
            var document = getDocument(doc.Serie, doc.Number);
            // A missing document raises an ArgumentException with a localized message, and Process
            // turns it into a failed response.
            if (document == null)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_DOCUMENT_NOT_FOUND, doc.Serie, doc.Number));

            // Documents that already have a processed date are skipped, so sending the same
            // request twice keeps their first date.
            if (!document.ProcessedDate.HasValue)
                document.Process(now);
        }
    }
}
