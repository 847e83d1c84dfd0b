namespace CALVILIO.POS.Wizard.UI.Pages.Printer
{
    /// <summary>
    /// Page that picks the ticket printer and template type.
    /// </summary>
    public interface IPrinterPage : IWizardPage
    {
    }
}
