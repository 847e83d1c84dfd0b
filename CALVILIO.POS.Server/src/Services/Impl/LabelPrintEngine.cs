using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Infrastructure.Printing.Impl;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Fills the label template (EPL or ZPL text) with the label's data and sends it raw, in the
    /// code page that printers without a charmap are written in (858).
    /// </summary>
    public class LabelPrintEngine : ILabelPrintEngine
    {
        private readonly ILabelFormatter formatter;
        private readonly IPrinter printer;

        public LabelPrintEngine(ILabelFormatter formatter, IPrinter printer)
        {
            this.formatter = formatter;
            this.printer = printer;
        }

        public void Print(string printerName, LabelPrintData data, string epl)
        {
            printer.Print(printerName, GetPrinterBytes(data, epl));
        }

        public byte[] GetPrinterBytes(LabelPrintData data, string labelContent)
        {
            return DefaultCharTranslator.DEFAULT_ENCODING.GetBytes(formatter.GetFormattedLabel(labelContent, data));
        }
    }
}
