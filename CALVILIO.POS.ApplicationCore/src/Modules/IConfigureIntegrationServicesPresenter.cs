/*
 * Integration services contract: edits the ServerSettings given as context and ends with a plain
 * Result; Close leaves.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IConfigureIntegrationServicesPresenter : IPresenterWithContext<ServerSettings, Result>
    {
        void Close();
    }
}
