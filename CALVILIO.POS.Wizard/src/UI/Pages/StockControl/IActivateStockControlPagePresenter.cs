namespace CALVILIO.POS.Wizard.UI.Pages.StockControl
{
    /// <summary>
    /// Presenter of the stock control page.
    /// </summary>
    public interface IActivateStockControlPagePresenter : IWizardPagePresenter
    {
    }
}
