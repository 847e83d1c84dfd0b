/*
 * Declares only a Start and Stop lifecycle for this update manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IIGTUpdateManager
    {
        void Start();
        void Stop();
    }
}
