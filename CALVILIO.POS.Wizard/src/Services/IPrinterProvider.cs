/*
 * Contract for listing the names of the printers installed on the system.
 */
namespace CALVILIO.POS.Wizard.Services
{
    public interface IPrinterProvider
    {
        string[] GetSystemPrinters();
    }
}
