/*
 * Lets the presenter enable the current-password field and show validation errors.
 */
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.ExitPassword {
    public interface IConfigureExitPasswordView : IView<IConfigureExitPasswordPresenter> {
        void AskForCurrentPassword(bool ask);
        void ShowError(string error);
    }
}
