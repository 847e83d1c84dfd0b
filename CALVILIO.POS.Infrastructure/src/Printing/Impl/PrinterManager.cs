/*
 * Lists the names of all printers installed on the machine, as System.Drawing.Printing reports
 * them.
 */
using CALVILIO.POS.Infrastructure.Printing;
using System.Drawing.Printing;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class PrinterManager : IPrinterManager
    {
        #region IPrinterManager Members

        public string[] GetInstalledPrinters()
        {
            // InstalledPrinters is non-generic, so Cast<object> comes before Select.
            return global::System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<object>().Select(printer=>printer.ToString()).ToArray();
        }
        #endregion
    }
}
