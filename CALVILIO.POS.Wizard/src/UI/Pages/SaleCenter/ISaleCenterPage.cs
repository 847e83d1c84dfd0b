namespace CALVILIO.POS.Wizard.UI.Pages.SaleCenter
{
    /// <summary>
    /// Page that names the sale centres and their number of locations.
    /// </summary>
    public interface ISaleCenterPage : IWizardPage
    {
    }
}
