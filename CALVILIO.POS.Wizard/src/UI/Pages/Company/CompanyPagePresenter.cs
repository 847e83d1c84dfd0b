/*
 * Reuses WizardPagePresenter unchanged, passing the company page and message box to it.
 */
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.Company
{
    public class CompanyPagePresenter : WizardPagePresenter, ICompanyPagePresenter
    {
        public CompanyPagePresenter(ICompanyPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
    }
}
