namespace CALVILIO.POS.Wizard.UI.Pages.SaleCenter
{
    /// <summary>
    /// Presenter of the sale centres page.
    /// </summary>
    public interface ISaleCenterPagePresenter : IWizardPagePresenter
    {
    }
}
