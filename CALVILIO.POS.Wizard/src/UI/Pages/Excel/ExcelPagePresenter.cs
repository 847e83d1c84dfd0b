/*
 * Presenter for the spreadsheet page. It adds nothing of its own and only hands the page and
 * message box service to the base presenter.
 */
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.Excel
{
    public class ExcelPagePresenter : WizardPagePresenter, IExcelPagePresenter
    {
        #region Constructors
        public ExcelPagePresenter(IExcelPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
        #endregion
    }
}
