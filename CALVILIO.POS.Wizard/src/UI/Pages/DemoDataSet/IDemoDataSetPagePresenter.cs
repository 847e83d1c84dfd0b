namespace CALVILIO.POS.Wizard.UI.Pages.DemoDataSet
{
    /// <summary>
    /// Presenter of the sample data set page.
    /// </summary>
    public interface IDemoDataSetPagePresenter : IWizardPagePresenter
    {
    }
}
