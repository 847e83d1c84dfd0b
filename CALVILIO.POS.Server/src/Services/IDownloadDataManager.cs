/*
 * Declares Start, Awake and Stop for the download data manager.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IDownloadDataManager
    {
        void Start();
        void Awake();
        void Stop();
    }
}
