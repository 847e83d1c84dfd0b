namespace CALVILIO.POS.Wizard.UI.Pages.DemoDataSet
{
    /// <summary>
    /// Page that picks the retail sample data set.
    /// </summary>
    public interface IDemoDataSetPage : IWizardPage
    {
    }
}
