/*
 * Page presenter that prints a test for a given printer, template type and language code.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Wizard.UI.Pages.Printer
{
    public interface IPrinterPagePresenter : IWizardPagePresenter
    {
        void PrintTest(string printerName, PrintTemplateType printTemplateType, string languageCode);
    }
}
