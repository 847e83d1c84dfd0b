/*
 * Renders the delivery notes log book as ESC/POS bytes and keeps them on the server for a web
 * client. The request's delivery notes and summary become a preview through the printing service,
 * and the printer turns that preview into bytes. The bytes are stored under a new Guid. The
 * response carries only that Guid as text, marked as an EscPos document with a fixed file name, so
 * the bytes have to be read from the store by that key.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetDeliveryNotesReportWebPrintResultHandler : AutoCommitMessageHandler<GetDeliveryNotesReportWebPrintResultRequest>
    {
        private readonly IEscPosReportPrintingService service;
        private readonly IWebPrintResultStore store;
        private readonly IEscPosPrinter printer;

        public GetDeliveryNotesReportWebPrintResultHandler(IEscPosReportPrintingService service, IWebPrintResultStore store, IEscPosPrinter printer)
        {
            this.service = service;
            this.store = store;
            this.printer = printer;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetDeliveryNotesReportWebPrintResultRequest request)
        {
            var preview = service.GetDeliveryNotesLogBookPreview(new DeliveryNotesReportPrintData(request.DeliveryNotes, request.Summary));
            var data = printer.GetBytes("ignored", preview);
            // A new Guid on each call keeps the stored results of separate requests apart.
            var guid = System.Guid.NewGuid();
            store.Store(guid, data);

            return new GetDeliveryNotesReportWebPrintResultResponse
            {
                Result = new WebPrintResultDTO
                {
                    DocumentType = WebPrintResultType.EscPos,
                    Filename = "DeliveryNotesReport.escpos",
                    Data = guid.ToString()
                }
            };
        }
    }
}
