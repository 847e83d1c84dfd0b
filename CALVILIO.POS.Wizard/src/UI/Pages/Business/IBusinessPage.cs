namespace CALVILIO.POS.Wizard.UI.Pages.Business
{
    /// <summary>
    /// Page that picks restaurant or retail.
    /// </summary>
    public interface IBusinessPage : IWizardPage
    {
    }
}
