/*
 * Presenter for the final page. It passes the page and message box service to the base presenter
 * and turns off both navigation directions.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.End
{
    public class EndPagePresenter : WizardPagePresenter, IEndPagePresenter
    {
        #region Constructors
        public EndPagePresenter(IEndPage page, IMessageBoxProvider messageBox)
            : base(page, messageBox)
        {
        }
        /// <summary>
        /// Both overrides return false whatever the wizard state is.
        /// </summary>
        public override bool CanMoveNext { get { return false;} }

        public override bool CanMoveBack { get { return false;} }

        #endregion
    }
}
