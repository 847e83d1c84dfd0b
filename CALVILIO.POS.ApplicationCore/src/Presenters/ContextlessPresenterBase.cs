/*
 * Shared base of every presenter. InternalRun resets Result, checks whether the current session
 * may run this presenter, calls Execute, and returns whatever Result Execute left.
 */
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Presenters {
    public abstract class ContextlessPresenterBase<TResult> where TResult : Result {

        public IMessageBoxProvider MessageBox { get; set; }

        public ISessionStore SessionStore { get; set; }

        public TResult Result { get; set; }

        protected abstract TResult GetInitialResult();

        public abstract void Execute();

        /// <summary>
        /// Resetting first means a reused presenter never returns a previous run's result; if the
        /// check refuses, the initial result is returned unchanged.
        /// </summary>
        protected TResult InternalRun() {
            Result = GetInitialResult();

            if (UserCanExecuteThisPresenter()) {
                Execute();
            }

            return Result;
        }

        /// <summary>
        /// With no session, anyone may run the presenter; a lite session may not run a class marked
        /// NotInLite.
        /// </summary>
        protected virtual bool UserCanExecuteThisPresenter() {
            if (SessionStore.Current == null) {
                return true;
            }

            if (SessionStore.Current.IsLite && !IsValidInLite) {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_ACTION_NOT_AVAILABLE_IN_LITE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Because inherit is false, only a NotInLite attribute on the concrete class itself
        /// counts.
        /// </summary>
        private bool IsValidInLite => GetType().GetCustomAttributes(typeof(NotInLiteAttribute), false).Length == 0;

        protected DialogResult ShowOwnedDialog(IView view) {
            return view.ShowOwnedDialog();
        }
    }
}
