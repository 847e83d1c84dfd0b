/*
 * Supplies the server and port settings used for the bus proxy.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface IBusProxyConfigurationProvider
    {
        string Server { get; }
        int Port { get; }
    }
}
