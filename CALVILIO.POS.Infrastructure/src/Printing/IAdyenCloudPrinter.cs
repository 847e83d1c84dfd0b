/*
 * Prints a document on a named printer that it reports it can handle.
 */
namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IAdyenCloudPrinter
    {
        bool CanHandle(string printerName);

        void Print(string printerName, string document);
    }
}
