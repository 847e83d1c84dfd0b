namespace CALVILIO.POS.Wizard.UI.Pages.End
{
    /// <summary>
    /// Presenter of the closing page.
    /// </summary>
    public interface IEndPagePresenter : IWizardPagePresenter
    {
    }
}
