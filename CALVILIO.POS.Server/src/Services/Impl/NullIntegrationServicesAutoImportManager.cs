/*
 * Satisfies IIntegrationServicesAutoImportManager; Start and Stop do nothing.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullIntegrationServicesAutoImportManager : IIntegrationServicesAutoImportManager
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}
