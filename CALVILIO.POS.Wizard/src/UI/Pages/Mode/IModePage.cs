namespace CALVILIO.POS.Wizard.UI.Pages.Mode
{
    /// <summary>
    /// Page that picks sample data or a custom setup.
    /// </summary>
    public interface IModePage : IWizardPage
    {
    }
}
