/*
 * Watchdog with a Start and Stop lifetime, run around the server monitor screen.
 */
namespace CALVILIO.POS.ServerCfgApplication.Services
{

    public interface IServiceWatchDog
    {
        void Start();

        void Stop();
    }
}
