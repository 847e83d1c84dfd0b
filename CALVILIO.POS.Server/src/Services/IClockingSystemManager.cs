/*
 * Declares only a Start and Stop lifecycle for the clocking system manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IClockingSystemManager
    {
        void Start();
        void Stop();
    }
}
