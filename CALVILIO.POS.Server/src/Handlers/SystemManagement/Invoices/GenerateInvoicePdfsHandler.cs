/*
 * Renders one PDF per requested invoice from a single RDL template and returns them as named
 * files. Invoices are loaded by ID and the template by its ID. Each invoice then goes through its
 * own print job built by the batch factory.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GenerateInvoicePdfsHandler : AutoCommitMessageHandler<GenerateInvoicePdfsRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintTemplateRepository repository;
        private readonly IPrintJobBatchFactory batchFactory;

        public GenerateInvoicePdfsHandler(IInvoiceRepository invoiceRepository, IPrintTemplateRepository repository, IPrintJobBatchFactory batchFactory)
        {
            this.invoiceRepository = invoiceRepository;
            this.repository = repository;
            this.batchFactory = batchFactory;
        }

        protected override AbstractMessage Process(GenerateInvoicePdfsRequest request)
        {
            var invoices = this.invoiceRepository.FindByIds(request.InvoiceIds);
            var template = this.repository.FindById<Domain.Printing.Rdl.RdlTemplate>(request.TemplateId);
            // ToArray forces every PDF to be rendered inside Process. The cast expects the first
            // preview to be a PdfPrintPreview and throws InvalidCastException otherwise; any later
            // previews are ignored.
            var files = invoices.Select(invoice =>
                   {    
                       var printJob = batchFactory.Create("PDF", template, invoice);
                       printJob.PrintPreviewType = RdlPrintPreviewType.Pdf;
                       var preview = (Domain.Printing.Rdl.PdfPrintPreview)printJob.GetPrintPreview()[0];

                       return new FileContentDTO
                       {
                           FileName = $"{invoice.SerialNumber}.pdf",
                           Data = preview.Content

                       };

                   }).ToArray();            

            return new GenerateInvoicePdfsResponse
            {
                Files = files
            };
        }
    }
}
