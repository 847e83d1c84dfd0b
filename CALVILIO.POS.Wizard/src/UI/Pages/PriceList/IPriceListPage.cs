namespace CALVILIO.POS.Wizard.UI.Pages.PriceList
{
    /// <summary>
    /// Page that names the additional price lists.
    /// </summary>
    public interface IPriceListPage : IWizardPage
    {
    }
}
