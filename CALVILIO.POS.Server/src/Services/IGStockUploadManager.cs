/*
 * Declares Start, Stop and Awake for this upload manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IGStockUploadManager
    {
        void Start();
        void Stop();
        void Awake();
    }
}
