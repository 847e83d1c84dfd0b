/*
 * Declares only a Start and Stop lifecycle for the integration services auto-import manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IIntegrationServicesAutoImportManager
    {
        void Start();
        void Stop();
    }
}
