namespace CALVILIO.POS.Wizard.UI.Pages.Skin
{
    /// <summary>
    /// Page that picks the skin.
    /// </summary>
    public interface ISelectSkinPage : IWizardPage
    {
    }
}
