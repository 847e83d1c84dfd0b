/*
 * Presenter for the sale formats activation page; it only passes the page and message box provider
 * to WizardPagePresenter and adds no behavior.
 */
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.SaleFormats
{
    public class ActivateSaleFormatsPagePresenter : WizardPagePresenter, IActivateSaleFormatsPagePresenter
    {
        #region Constructors
        public ActivateSaleFormatsPagePresenter(IActivateSaleFormatsPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
        #endregion
    }
}
