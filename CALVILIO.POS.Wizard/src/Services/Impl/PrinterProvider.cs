/*
 * Returns the names of the printers installed on this machine.
 */
using System.Collections;
using System.Drawing.Printing;
using CALVILIO.POS.Wizard;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class PrinterProvider : IPrinterProvider
    {
        public string[] GetSystemPrinters()
        {
            // The installed printer names are copied into a string array.
            ArrayList list = new ArrayList(PrinterSettings.InstalledPrinters);
            return (string[])list.ToArray(typeof(string));
        }
    }
}
