/*
 * Converts a print job or preview into a DTO that a web client can use. RDL output is rendered as
 * PDF and returned inline as Base64. ESC/POS output is turned into printer bytes and kept in the
 * result store under a new Guid, and only that Guid is returned, so the client has to fetch the
 * bytes afterwards. The file name gets its extension swapped to pdf or escpos.
 */
using System;
using System.IO;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class WebPrintResultFactory : IWebPrintResultFactory
    {
        public WebPrintResultFactory(IWebPrintResultStore store, IEscPosPrinter printer)
        {
            this.store = store;
            this.printer = printer;
        }

        public WebPrintResultDTO Create(PrintJob job, string fileName)
        {
            // Dispatches on the runtime type, and any other job type throws
            // InvalidOperationException.
            if (job is EscPosPrintJob)
                return FromEscPos(job.As<EscPosPrintJob>(), fileName);

            if (job is RdlPrintJob)
                return FromRdl(job.As<RdlPrintJob>(), fileName);


            throw new InvalidOperationException("El tipo de preview no está soportado");
        }

        public WebPrintResultDTO Create(PrintPreview preview, string fileName)
        {
            if (preview is EscPosPrintPreview)
                return FromEscPos(preview.As<EscPosPrintPreview>(), fileName);

            if (preview is PdfPrintPreview)
                return FromRdl(preview.As<PdfPrintPreview>(), fileName);

            throw new InvalidOperationException("El tipo de preview no está soportado");
        }

        public WebPrintResultDTO Create(PrintJobBatch batch, string fileName)
        {
            // Only the batch's main job is converted, so the other jobs in the batch do not appear
            // in the result.
            return Create(batch.MainJob, fileName);
        }

        private WebPrintResultDTO FromRdl(PdfPrintPreview printPreview, string fileName)
        {
            return RdlResult(fileName, printPreview);
        }

        private WebPrintResultDTO FromRdl(RdlPrintJob printJob, string fileName)
        {
            // Setting the preview type to Pdf before GetPrintPreview is what lets RdlResult treat
            // the preview as a PdfPrintPreview.
            printJob.PrintPreviewType = RdlPrintPreviewType.Pdf;
            var preview = printJob.GetPrintPreview();

            return RdlResult(fileName, preview);
        }

        private static WebPrintResultDTO RdlResult(string fileName, PrintPreview preview)
        {
            // Path.ChangeExtension replaces or adds the extension, so "ticket.rdl" becomes
            // "ticket.pdf" and "ticket" becomes "ticket.pdf".
            return new WebPrintResultDTO
            {
                DocumentType = WebPrintResultType.Rdl,
                Data = Convert.ToBase64String(preview.As<PdfPrintPreview>().Content),
                Filename = Path.ChangeExtension(fileName, "pdf")
            };
        }

        private WebPrintResultDTO FromEscPos(EscPosPrintPreview preview, string fileName)
        {

            return EscPosResult(preview.Preview, fileName, "ignored");
        }

        private WebPrintResultDTO FromEscPos(EscPosPrintJob printJob, string fileName)
        {
            var preview = (EscPosPrintPreview)printJob.GetPrintPreview();
            return EscPosResult(preview.Preview, fileName, printJob.PrinterName);
        }

        /// <summary>
        /// Each call stores a new entry under a fresh Guid, so repeated requests for the same job
        /// produce different ids. The store keeps only its newest entries, so an id can expire
        /// before the client fetches it.
        /// </summary>
        private WebPrintResultDTO EscPosResult(string previewContent, string fileName, string printerName)
        {
            var buffer = printer.GetBytes(printerName, previewContent);
            var id = Guid.NewGuid();
            store.Store(id, buffer);

            return new WebPrintResultDTO
            {
                DocumentType = WebPrintResultType.EscPos,
                Data = id.ToString(),
                Filename = Path.ChangeExtension(fileName, "escpos")
            };
        }

        private readonly IWebPrintResultStore store;
        private readonly IEscPosPrinter printer;
    }
}
