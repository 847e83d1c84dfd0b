/*
 * Presenter for integration services that takes ServerSettings as its context and returns a plain
 * Result. Close ends it.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{

    public interface IConfigureIntegrationServicesPresenter : IPresenterWithContext<ServerSettings, Result>
    {
        void Close();
    }
}
