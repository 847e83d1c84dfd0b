/*
 * Prints an ESC/POS document on a named printer, or returns its bytes instead.
 */
namespace CALVILIO.POS.Domain.Infrastructure
{
    public interface IEscPosPrinter
    {
        void Print(string printerName, string document);
        byte[] GetBytes(string printerName, string document);
    }
}
