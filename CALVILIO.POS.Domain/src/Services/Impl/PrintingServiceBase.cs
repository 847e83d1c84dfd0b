/*
 * Provides the shared render-then-print pipeline for the printing services. A template, given
 * either as a file name or as raw content, is rendered by the document builder with a language and
 * data sources into preview text. The print methods then hand that text to the ESC/POS printer by
 * name. Every print method renders first and then calls PrintPreview, so overriding PrintPreview
 * or the Get methods affects both the printing and the preview paths.
 */
using CALVILIO.POS.Domain.Infrastructure;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public abstract class PrintingServiceBase
    {
        protected readonly IDocumentBuilder documentBuilder;
        protected readonly IEscPosPrinter printer;

        protected PrintingServiceBase(IDocumentBuilder documentBuilder, IEscPosPrinter printer)
        {
            this.documentBuilder = documentBuilder;
            this.printer = printer;
        }

        /// <summary>
        /// This is the only member that reaches the printer. The preview text is sent unchanged.
        /// </summary>
        public virtual void PrintPreview(string printerName, string preview)
        {
            printer.Print(printerName, preview);
        }

        protected internal virtual void PrintFromTemplateFile(string templateFile, string printerName, string language, params DocumentDataSource[] dataSource)
        {
            string preview = GetPrintPreviewFromTemplateFile(templateFile, language, dataSource);
            PrintPreview(printerName, preview);
        }

        /// <summary>
        /// The parameter order is language then printerName, the reverse of PrintFromTemplateFile.
        /// Both are strings, so swapping them still compiles.
        /// </summary>
        protected internal virtual void PrintFromTemplateContent(string content, string language, string printerName, DocumentDataSource dataSource)
        {
            string preview = GetPrintPreviewFromTemplateContent(content, language, dataSource);
            PrintPreview(printerName, preview);
        }

        protected internal virtual string GetPrintPreviewFromTemplateFile(string templateFile, string language,
            params DocumentDataSource[] dataSource)
        {
            return documentBuilder.BuildFromFile(templateFile, language, dataSource);
        }

        protected internal virtual string GetPrintPreviewFromTemplateContent(string content, string language, params DocumentDataSource[] dataSource)
        {
            return documentBuilder.BuildFromContent(content, language, dataSource);
        }
    }
}
