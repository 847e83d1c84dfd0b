/*
 * Declares only a Start and Stop lifecycle for the accept-served-preparation manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IAcceptServedPreparationManager
    {
        void Start();
        void Stop();
    }
}
