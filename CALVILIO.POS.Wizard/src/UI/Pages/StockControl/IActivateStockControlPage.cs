namespace CALVILIO.POS.Wizard.UI.Pages.StockControl
{
    /// <summary>
    /// Page that turns on purchase and stock control.
    /// </summary>
    public interface IActivateStockControlPage : IWizardPage
    {
    }
}
