namespace CALVILIO.POS.Wizard.UI.Pages.Start
{
    /// <summary>
    /// Presenter of the opening page.
    /// </summary>
    public interface IStartPagePresenter : IWizardPagePresenter
    {
    }
}
