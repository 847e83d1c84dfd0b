namespace CALVILIO.POS.Wizard.UI.Pages.End
{
    /// <summary>
    /// Closing page: says whether the wizard finished or was interrupted.
    /// </summary>
    public interface IEndPage : IWizardPage
    {
    }
}
