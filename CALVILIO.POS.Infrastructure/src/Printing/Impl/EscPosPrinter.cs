using CALVILIO.POS.Domain.Infrastructure;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Turns a template document into the ESC/POS commands of the named printer and sends them
    /// raw to it, or hands the commands back.
    /// </summary>
    public class EscPosPrinter : IEscPosPrinter
    {
        private readonly IDocumentConverter converter;
        private readonly IPrinter printer;

        public EscPosPrinter(IDocumentConverter converter, IPrinter printer)
        {
            this.converter = converter;
            this.printer = printer;
        }

        public void Print(string printerName, string document)
        {
            printer.Print(printerName, GetBytes(printerName, document));
        }

        public byte[] GetBytes(string printerName, string document)
        {
            return converter.ConvertToPrinterDocument(printerName, document);
        }
    }
}
