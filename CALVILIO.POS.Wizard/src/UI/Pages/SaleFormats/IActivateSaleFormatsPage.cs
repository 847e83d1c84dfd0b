namespace CALVILIO.POS.Wizard.UI.Pages.SaleFormats
{
    /// <summary>
    /// Page that turns on sale formats.
    /// </summary>
    public interface IActivateSaleFormatsPage : IWizardPage
    {
    }
}
