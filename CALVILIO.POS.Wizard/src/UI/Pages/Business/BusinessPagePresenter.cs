/*
 * Presents the business wizard page, adding nothing beyond passing its page and message box
 * provider to the base wizard presenter.
 */
namespace CALVILIO.POS.Wizard.UI.Pages.Business;

public class BusinessPagePresenter : WizardPagePresenter, IBusinessPagePresenter
{
    public BusinessPagePresenter(IBusinessPage page, CALVILIO.Windows.Forms.IMessageBoxProvider messageBox) : base(page, messageBox)
    {
    }
}
