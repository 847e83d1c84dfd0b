namespace CALVILIO.POS.Wizard.UI.Pages.PreparationPrinters
{
    /// <summary>
    /// Page that picks the bar and kitchen order printers.
    /// </summary>
    public interface IPreparationPrintersPage : IWizardPage
    {
    }
}
