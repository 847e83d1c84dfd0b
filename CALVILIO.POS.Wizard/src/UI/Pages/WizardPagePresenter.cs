using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    /// <summary>
    /// Shows its page while active. Moving on writes the page back into the state and needs it
    /// to be valid; moving back is always allowed; closing asks the user first.
    /// </summary>
    public class WizardPagePresenter : IWizardPagePresenter
    {
        private readonly IWizardPage page;

        public WizardPagePresenter(IWizardPage page, IMessageBoxProvider messageBox)
        {
            this.page = page;
            MessageBox = messageBox;
        }

        protected IMessageBoxProvider MessageBox { get; }

        public virtual bool CanMoveNext
        {
            get { return page.UpdateWizardState(); }
        }

        public virtual bool CanMoveBack
        {
            get { return true; }
        }

        /// <summary>
        /// The page is translated and bound before it is shown, and set up for Lite when the
        /// state asks for it.
        /// </summary>
        public virtual void Activate(IWizardView view, WizardState state)
        {
            page.SetPresenter(this);
            page.Translate();
            page.BindTo(state);
            if (state.IsLite)
            {
                page.ConfigureForLite(state);
            }

            view.Show(page);
        }

        public virtual void Deactivate(IWizardView view)
        {
            view.Hide(page);
        }

        public virtual bool CanClose()
        {
            return MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CONFIRM_EXIT_APPLICATION), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
