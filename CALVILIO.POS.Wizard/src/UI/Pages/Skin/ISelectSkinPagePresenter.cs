namespace CALVILIO.POS.Wizard.UI.Pages.Skin
{
    /// <summary>
    /// Presenter of the skin page.
    /// </summary>
    public interface ISelectSkinPagePresenter : IWizardPagePresenter
    {
    }
}
