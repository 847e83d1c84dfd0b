namespace CALVILIO.POS.Wizard.UI.Pages.SaleFormats
{
    /// <summary>
    /// Presenter of the sale formats page.
    /// </summary>
    public interface IActivateSaleFormatsPagePresenter : IWizardPagePresenter
    {
    }
}
