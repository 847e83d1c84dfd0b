/*
 * Presenter for the family page. It only passes the page and message box service to the base
 * presenter and keeps the base navigation rules.
 */
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.Family
{
    public class FamilyPagePresenter : WizardPagePresenter, IFamilyPagePresenter
    {
        #region Constructors
        public FamilyPagePresenter(IFamilyPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
        #endregion
    }
}
