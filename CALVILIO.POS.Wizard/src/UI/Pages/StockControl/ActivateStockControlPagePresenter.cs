/*
 * Presenter for the stock control activation page that adds no behaviour and passes the page and
 * message box provider to WizardPagePresenter.
 */
using CALVILIO.Windows.Forms;


namespace CALVILIO.POS.Wizard.UI.Pages.StockControl
{
    public class ActivateStockControlPagePresenter : WizardPagePresenter, IActivateStockControlPagePresenter
    {
        public ActivateStockControlPagePresenter(IActivateStockControlPage page,
            IMessageBoxProvider messageBox) : base(page, messageBox)
        {
        }
    }
}
