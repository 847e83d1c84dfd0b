using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ServerCfgApplication.Management.Service
{
    /// <summary>
    /// Stops and starts the server service, showing the progress.
    /// </summary>
    public interface IRestartServicePresenter : IPresenter<Result>
    {
    }
}
