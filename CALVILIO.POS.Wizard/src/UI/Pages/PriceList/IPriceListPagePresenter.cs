namespace CALVILIO.POS.Wizard.UI.Pages.PriceList
{
    /// <summary>
    /// Presenter of the price lists page.
    /// </summary>
    public interface IPriceListPagePresenter : IWizardPagePresenter
    {
    }
}
