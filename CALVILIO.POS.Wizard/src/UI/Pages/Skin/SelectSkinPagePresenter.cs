/*
 * Presenter for the skin page that adds no behaviour of its own and passes the page and message
 * box provider to WizardPagePresenter.
 */
using CALVILIO.POS.Infrastructure;

using CALVILIO.Windows.Forms;


namespace CALVILIO.POS.Wizard.UI.Pages.Skin
{
    public class SelectSkinPagePresenter : WizardPagePresenter, ISelectSkinPagePresenter
    {
        public SelectSkinPagePresenter(ISelectSkinPage page,
            IMessageBoxProvider messageBox) : base(page, messageBox)
        {
        }
    }
}
