namespace CALVILIO.POS.Wizard.UI.Pages.Excel
{
    /// <summary>
    /// Page that asks for the price import Excel file.
    /// </summary>
    public interface IExcelPage : IWizardPage
    {
    }
}
