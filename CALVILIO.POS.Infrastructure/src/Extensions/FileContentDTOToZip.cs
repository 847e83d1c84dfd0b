/*
 * Packs file DTOs into one in-memory zip archive: ToZip opens a zip stream over a MemoryStream,
 * PutPreviewZip adds one entry per file using a single shared copy buffer, and ToZip then closes
 * the archive and returns its bytes.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class FileContentDTOToZip
{
  public static byte[] ToZip(this IEnumerable<FileContentDTO> files)
  {
    using MemoryStream outputStream = new();
    using ZipOutputStream s = new(outputStream)
                            {
                              UseZip64 = UseZip64.Dynamic
                            };

    s.SetLevel(4);

    byte[] buffer = new byte[4096];
    foreach (var file in files)
    {
      PutPreviewZip(file, s, buffer);
    }

    // Without this, Close would dispose outputStream and setting Position below would throw.
    s.IsStreamOwner = false;
    s.Close();

    outputStream.Position = 0;
    return outputStream.ToArray();
  }

  private static void PutPreviewZip(FileContentDTO file, ZipOutputStream zipStream, byte[] buffer)
  {
    var entry = new ZipEntry(file.FileName);
    entry.DateTime = DateTime.Now;
    entry.Size = file.Data.Length;

    zipStream.PutNextEntry(entry);

    using (MemoryStream memoryStream = new(file.Data))
    {
      int sourceBytes;
      // Copies in 4096-byte chunks until Read returns 0, so a 10,000-byte file goes as 4096, 4096
      // and 1808 bytes.
      do
      {
        sourceBytes = memoryStream.Read(buffer, 0, buffer.Length);
        zipStream.Write(buffer, 0, sourceBytes);

      } while (sourceBytes > 0);
    }
    
    zipStream.CloseEntry();
  }
}
