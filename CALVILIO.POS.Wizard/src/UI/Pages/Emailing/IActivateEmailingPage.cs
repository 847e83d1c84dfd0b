namespace CALVILIO.POS.Wizard.UI.Pages.Emailing
{
    /// <summary>
    /// Page that turns on e-mailing and takes the mail server settings.
    /// </summary>
    public interface IActivateEmailingPage : IWizardPage
    {
    }
}
