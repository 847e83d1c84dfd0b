namespace CALVILIO.POS.Wizard.UI.Pages.Excel
{
    /// <summary>
    /// Presenter of the Excel file page.
    /// </summary>
    public interface IExcelPagePresenter : IWizardPagePresenter
    {
    }
}
