/*
 * Renders one PDF per requested invoice from a single RDL template, in the same way as the
 * unzipped handler, then packs them into one zip returned as a single file. All work runs inside a
 * transaction that is rolled back before the response is built, so nothing changed during
 * rendering is saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GenerateInvoicePdfsZipHandler : AbstractMessageHandler<GenerateInvoicePdfsZipRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintTemplateRepository repository;
        private readonly IPrintJobBatchFactory batchFactory;

        public GenerateInvoicePdfsZipHandler(IInvoiceRepository invoiceRepository, IPrintTemplateRepository repository, IPrintJobBatchFactory batchFactory)
        {
            this.invoiceRepository = invoiceRepository;
            this.repository = repository;
            this.batchFactory = batchFactory;
        }

        public override AbstractMessage Handle(GenerateInvoicePdfsZipRequest message)
        {
            using(var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var invoices = this.invoiceRepository.FindByIds(message.InvoiceIds);
                var template = this.repository.FindById<Domain.Printing.Rdl.RdlTemplate>(message.TemplateId);
                var files = invoices.Select(invoice =>
                       {         
                           // Each print job is forced to PDF preview. Only its first preview, cast
                           // to PdfPrintPreview, supplies the file bytes, and the file is named
                           // after the invoice serial number.
                           var printJob = batchFactory.Create("PDF", template, invoice);
                           printJob.PrintPreviewType = RdlPrintPreviewType.Pdf;
                           var preview = (Domain.Printing.Rdl.PdfPrintPreview)printJob.GetPrintPreview()[0];

                           return new FileContentDTO
                           {
                               FileName = $"{invoice.SerialNumber}.pdf",
                               Data = preview.Content

                           };

                       }).ToArray();

                // The earlier ToArray matters here: Select is lazy, so without it the rendering
                // would first run inside ToZip, after the rollback.
                transaction.Rollback();
                
                return new GenerateInvoicePdfsZipResponse
                {
                    File = files.ToZip()
                };
            }
        }
    }
}
