using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.Keyboard
{
    /// <summary>
    /// Opens the on-screen keyboard.
    /// </summary>
    public interface IShowKeyboardPresenter : IPresenter<Result>
    {
    }
}
