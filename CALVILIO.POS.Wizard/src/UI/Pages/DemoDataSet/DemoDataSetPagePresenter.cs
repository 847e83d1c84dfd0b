/*
 * Presenter for the demo data set page that adds nothing to the base presenter beyond passing on
 * the page and message box.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.Pages.DemoDataSet
{
    public class DemoDataSetPagePresenter : WizardPagePresenter, IDemoDataSetPagePresenter
    {
        public DemoDataSetPagePresenter(IDemoDataSetPage page, IMessageBoxProvider messageBox) : base(page, messageBox)
        {
        }
    }
}
