/*
 * Declares Start, Awake and Stop for the emailing manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IEmailingManager
    {
        void Start();
        void Awake();
        void Stop();
    }
}
