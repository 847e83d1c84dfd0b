/*
 * Reads a gzip stream to its end and returns the decompressed bytes in a single array. Data is
 * copied in 65 KB chunks until a read returns zero bytes.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace CALVILIO.POS.Server.Extensions
{
    public static class StreamExtensions
    {
        public static byte[] DecompressGzip(this Stream compressedStream)
        {
            using (MemoryStream ms = new MemoryStream())
            using (GZipInputStream decompressedStream = new GZipInputStream(compressedStream))
            {
                byte[] buffer = new byte[65 * 1024];
                int size;

                while ((size = decompressedStream.Read(buffer, 0, buffer.Length)) > 0)
                    ms.Write(buffer, 0, size);

                return ms.ToArray();
            }
        }
    }
}
