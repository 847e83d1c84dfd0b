using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Update;

namespace CALVILIO.POS.ApplicationCore.UpdateApplication
{
    /// <summary>
    /// Downloads the client updater named by the ClientUpgrade context and launches it.
    /// </summary>
    public interface IUpdateClientApplicationPresenter : IPresenterWithContext<ClientUpgrade, Result>
    {
    }
}
