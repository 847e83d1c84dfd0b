/*
 * Declares only a Start and Stop lifecycle for the independent messages registry manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IIndependentMessagesRegistryManager
    {
        void Start();
        void Stop();
    }
}
