namespace CALVILIO.POS.Wizard.UI.Pages.Company
{
    /// <summary>
    /// Presenter of the company page.
    /// </summary>
    public interface ICompanyPagePresenter : IWizardPagePresenter
    {
    }
}
