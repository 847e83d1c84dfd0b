using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.ShowHelp
{
    /// <summary>
    /// Opens the user manual.
    /// </summary>
    public interface IShowHelpPresenter : IPresenter<Result>
    {
    }
}
