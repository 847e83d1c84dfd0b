/*
 * Sends label data to a named printer, or renders it as printer bytes.
 */
using System.IO.Ports;

namespace CALVILIO.POS.Server.Services
{
    public interface ILabelPrintEngine
    {
        void Print(string printerName, LabelPrintData data, string epl);
		byte[] GetPrinterBytes(LabelPrintData data, string labelContent);
    }
}
