namespace CALVILIO.POS.Wizard.UI.Pages.Family
{
    /// <summary>
    /// Presenter of the families page.
    /// </summary>
    public interface IFamilyPagePresenter : IWizardPagePresenter
    {
    }
}
