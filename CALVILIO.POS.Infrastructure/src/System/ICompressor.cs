/*
 * Decompresses a gzip buffer into a file, or a zip stream into a folder, optionally keeping the
 * folder layout.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface ICompressor
    {
        void DecompressGzip(byte[] compressedBuffer, string fileName);

        void DecompressZip(Stream compressedStream, string targetFolder, bool useOriginalFolders);
    }
}
