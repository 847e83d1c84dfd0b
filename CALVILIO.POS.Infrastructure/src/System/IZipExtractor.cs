/*
 * Extracts a zip file into a target folder.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IZipExtractor
    {
        void Extract(string zipFile, string targetFolder);
    }
}
