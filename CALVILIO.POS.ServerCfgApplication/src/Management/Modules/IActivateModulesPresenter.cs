/*
 * Presenter contract for the module activation screen, returning the next action. Every operation
 * except Close receives a ServerSettings model: activating modules, configuring integration
 * services, and testing the settings for each external integration.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    public interface IActivateModulesPresenter : IPresenter<Result<NextAction>>
    {
        void ActivateModules(ServerSettings model);

        void Close();

        void ConfigureIntegrationServices(ServerSettings model);

        void TestCoverManagerSettings(ServerSettings model);

        void TestGStockSettings(ServerSettings model);

        void TestSpotlinkerSettings(ServerSettings model);

        void TestEveveSettings(ServerSettings model);
        
        void TestSevenRoomsSettings(ServerSettings model);

        void TestRestooSettings(ServerSettings model);

        void TestCustomReservationSettings(ServerSettings model);
    }
}
