namespace CALVILIO.POS.Wizard.UI.Pages.Mode
{
    /// <summary>
    /// Presenter of the setup type page.
    /// </summary>
    public interface IModePagePresenter : IWizardPagePresenter
    {
    }
}
