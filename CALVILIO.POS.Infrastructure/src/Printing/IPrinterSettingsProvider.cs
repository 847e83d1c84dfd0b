/*
 * Loads the settings for a printer identified by its name.
 */
namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IPrinterSettingsProvider
    {
        PrinterSettings Load(string printer);
    }
}
