/*
 * Runs the dialog that changes the exit password. Execute first checks that the application folder
 * is writable, then sets up and shows the view, which calls back Change, Cancel or ShowKeyboard.
 * Context holds the current password. Change checks the entries against it and passes the new one
 * to SetCompleted.
 */
using CALVILIO.POS.ApplicationCore.Keyboard;
using CALVILIO.POS.ApplicationCore.Presenters;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.PosConfiguration.ExitPassword {

    public class ConfigureExitPasswordPresenter : PresenterWithContext<string, string>, IConfigureExitPasswordPresenter {

        readonly IConfigureExitPasswordView view;
        readonly IShowKeyboardPresenter showKeyboard;
        readonly ISystemEnvironment environment;

        public ConfigureExitPasswordPresenter(IConfigureExitPasswordView view, IShowKeyboardPresenter showKeyboard, ISystemEnvironment environment) {
            this.view = view;
            this.environment = environment;
            this.showKeyboard = showKeyboard;
        }

        public override void Execute() {
            // Without write access the dialog is not shown; a restart as administrator is tried
            // instead, with a message explaining why.
            if(!environment.CanWriteToAppLocation){
                environment.TryRestartCurrentProcessAsAdmin(Localize.Text(Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
                return;
            }

            // Must come before showing, because the view's Load handler picks the box to focus
            // from whether the current-password box is enabled.
            view.AskForCurrentPassword(!string.IsNullOrEmpty(Context));
            view.AttachPresenter(this);
            base.ShowOwnedDialog(view);
        }

        public void Cancel() {
            view.DialogResult = DialogResult.Cancel;
        }

        public void Change(string oldPassword, string newPassword, string confirmPassword) {

            if (oldPassword != Context) {
                view.ShowError(Localize.Text(Res.Msg.MSG_INVALID_CURRENT_PASSWORD));
                return;
            }

            if (newPassword != confirmPassword) {
                view.ShowError(Localize.Text(Res.Msg.MSG_PASSWORDS_DO_NOT_MATCH));
                return;
            }

            SetCompleted(newPassword);
            view.DialogResult = DialogResult.OK;
        }

        public void ShowKeyboard() {
            showKeyboard.Run();
        }
    }

}
