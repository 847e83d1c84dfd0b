/*
 * Runs the compatibility dialog. Execute fills the view from the incoming context and shows it
 * modally. The view then calls Save or Cancel, which sets the dialog result to close the window
 * and finishes with the edited context or a failure.
 */
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public class CompatibilityOptionsPresenter : PresenterWithContext<CompatibilityOptionsContext, CompatibilityOptionsContext>, ICompatibilityOptionsPresenter
    {
        private readonly ICompatibilityOptionsView view;

        public CompatibilityOptionsPresenter(ICompatibilityOptionsView view)
        {
            this.view = view;
        }

        public override void Execute()
        {
            // Attached before showing, so the button and key handlers already have a presenter to
            // call.
            view.AttachPresenter(this);
            view.BindTo(Context);

            view.ShowOwnedDialog();
        }

        public void Save(CompatibilityOptionsContext context)
        {
            view.DialogResult = System.Windows.Forms.DialogResult.OK;

            SetCompleted(context);
        }

        public void Cancel()
        {
            view.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            SetFailed();
        }
    }
}
