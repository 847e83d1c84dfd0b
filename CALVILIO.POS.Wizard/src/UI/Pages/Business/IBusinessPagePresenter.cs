namespace CALVILIO.POS.Wizard.UI.Pages.Business
{
    /// <summary>
    /// Presenter of the restaurant or retail choice.
    /// </summary>
    public interface IBusinessPagePresenter : IWizardPagePresenter
    {
    }
}
