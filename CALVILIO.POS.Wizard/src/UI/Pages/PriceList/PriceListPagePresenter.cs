/*
 * Presents the price list page and adds no behaviour; the page and message box go straight to the
 * base presenter.
 */
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.PriceList
{
    public class PriceListPagePresenter : WizardPagePresenter, IPriceListPagePresenter
    {
        public PriceListPagePresenter(IPriceListPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
    }
}
