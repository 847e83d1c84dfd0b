namespace CALVILIO.POS.Wizard.UI.Pages.Family
{
    /// <summary>
    /// Page that picks the families and products to create.
    /// </summary>
    public interface IFamilyPage : IWizardPage
    {
    }
}
