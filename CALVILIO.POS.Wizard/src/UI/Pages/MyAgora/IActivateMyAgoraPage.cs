namespace CALVILIO.POS.Wizard.UI.Pages.MyAgora
{
    /// <summary>
    /// Page that turns on the online account and takes its credentials.
    /// </summary>
    public interface IActivateMyAgoraPage : IWizardPage
    {
    }
}
