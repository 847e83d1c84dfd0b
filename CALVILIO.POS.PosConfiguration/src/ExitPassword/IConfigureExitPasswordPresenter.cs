/*
 * Actions the exit-password view invokes; the context is a string and the result wraps a string.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.PosConfiguration.ExitPassword {

    public interface IConfigureExitPasswordPresenter : IPresenterWithContext<string, Result<string>> {
        void Cancel();
        void Change(string currentPassword, string newPassword, string confirmPassword);
        void ShowKeyboard();
    }
}
