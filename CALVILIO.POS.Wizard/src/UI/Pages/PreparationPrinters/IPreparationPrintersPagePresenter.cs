/*
 * Page presenter that can print a test to a named printer.
 */
namespace CALVILIO.POS.Wizard.UI.Pages.PreparationPrinters
{
    public interface IPreparationPrintersPagePresenter : IWizardPagePresenter
    {
        void PrintTest(string printerName);
    }
}
