/*
 * Configures HTTP server permissions for a port, with or without SSL.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IHttpServerPermissionConfigurator
    {
        void Configure(int httpPort, bool requireSSL);
    }
}
