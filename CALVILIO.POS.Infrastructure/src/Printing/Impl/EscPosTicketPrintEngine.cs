using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Renders a document's print job through its receipt-printer template, either sending the
    /// resulting ESC/POS commands to the printer or returning the rendered text as a preview.
    /// </summary>
    public class EscPosTicketPrintEngine : ITicketPrintEngine<EscPosPrintJob>
    {
        private readonly IDocumentBuilder documentBuilder;
        private readonly IEscPosPrinter printer;

        public EscPosTicketPrintEngine(IDocumentBuilder documentBuilder, IEscPosPrinter printer)
        {
            this.documentBuilder = documentBuilder;
            this.printer = printer;
        }

        public virtual void Print(EscPosPrintJob job)
        {
            printer.Print(job.PrinterName, CreateDocument(job));
        }

        /// <summary>
        /// The preview is the same text that is printed, laid out at the template's column width.
        /// </summary>
        public PrintPreview GetPrintPreview(EscPosPrintJob job)
        {
            return new EscPosPrintPreview(CreateDocument(job), job.Template.Configuration.NumberOfColumns);
        }

        /// <summary>
        /// The template's fragments refer to the print data under the name "data", as in the other
        /// receipt renderings (control roll, open bill preview).
        /// </summary>
        private string CreateDocument(EscPosPrintJob job)
        {
            return documentBuilder.BuildFromContent(job.Template.BuildContent(), job.LanguageCode,
                                                    new DocumentDataSource("data", job.Data));
        }
    }
}
