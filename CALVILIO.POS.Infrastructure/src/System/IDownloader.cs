/*
 * Downloads a URL either into a byte array or straight into a file.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IDownloader
    {
        byte[] DownloadToMemory(string url);
        void DownloadToFile(string url, string fileName);
    }
}
