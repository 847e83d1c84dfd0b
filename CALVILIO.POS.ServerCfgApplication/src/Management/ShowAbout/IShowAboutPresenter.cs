using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ServerCfgApplication.Management.ShowAbout
{
    /// <summary>
    /// Shows the about dialog with the license information.
    /// </summary>
    public interface IShowAboutPresenter : IPresenter<Result>
    {
    }
}
