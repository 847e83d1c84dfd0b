/*
 * Returns the names of the printers installed on the system.
 */
namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IPrinterManager
    {
        string[] GetInstalledPrinters();
    }
}
