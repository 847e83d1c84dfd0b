namespace CALVILIO.POS.Wizard.UI.Pages.Company
{
    /// <summary>
    /// Page with the company's legal and contact details.
    /// </summary>
    public interface ICompanyPage : IWizardPage
    {
    }
}
