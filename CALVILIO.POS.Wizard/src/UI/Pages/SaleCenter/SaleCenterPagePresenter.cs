/*
 * Presenter for the sale center wizard page; it adds no behavior of its own and hands the page and
 * message box provider to WizardPagePresenter.
 */
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.SaleCenter
{
    public class SaleCenterPagePresenter : WizardPagePresenter, ISaleCenterPagePresenter
    {
        #region Constructors
        public SaleCenterPagePresenter(ISaleCenterPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
        #endregion
    }
}
