/*
 * Gathers a product's log files from per-account application-data folders and the temp folder,
 * then packs them into a zip built in memory and returns its bytes. ZipLogsFor collects paths
 * through the three private finders, reads each file through TryReadFileContent, and writes one
 * entry per readable file, sending progress text to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using ICSharpCode.SharpZipLib.Zip;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// The server logs zip compressor class.
    /// Implements <see cref="IServerLogsZipCompressor" />
    /// </summary>
    /// <seealso cref="IServerLogsZipCompressor" />
    public class ServerLogsZipCompressor : IServerLogsZipCompressor
    {


        public byte[] ZipLogsFor(string productName, Action<string> reportProcess)
        {
            // Materialized once so the total is known for the progress lines; application logs
            // come before installer logs.
            string[] allFiles = GetApplicationLogDirectories(productName)
                .SelectMany(GetApplicationLogFiles)
                .Concat(GetInstallLogFiles(productName))
                .ToArray();

            reportProcess($"Buscando ficheros de log de {productName}...");
            reportProcess($"  encontrados {allFiles.Length} ficheros de log.");

            using (MemoryStream memoryStream = new MemoryStream())
            using (ZipOutputStream outputStream = new ZipOutputStream(memoryStream) { UseZip64 = UseZip64.Dynamic })
            {
                // Level 9 is the strongest Deflate setting, trading speed for size.
                outputStream.SetLevel(9);

                for (int i = 0; i < allFiles.Length; i++)
                {
                    reportProcess($"[{i + 1}/{allFiles.Length}]: {Path.GetFileName(allFiles[i])}");

                    byte[] fileContent;
                    string errorMessage;

                    if (!TryReadFileContent(allFiles[i], out fileContent, out errorMessage))
                    {
                        reportProcess($"  Error: {errorMessage}");
                        // An unreadable file is reported and skipped, so the archive still holds
                        // the rest.
                        continue;
                    }
                    // Only the drive root is dropped, so C:\Temp\a.log is stored as Temp\a.log and
                    // same-named files in different folders stay apart.
                    ZipEntry entry = new ZipEntry(allFiles[i].Substring(Path.GetPathRoot(allFiles[i]).Length));
                    entry.Flags |= 2048; // Efs - Encode file names as UTF-8.

                    outputStream.PutNextEntry(entry);
                    outputStream.Write(fileContent, 0, fileContent.Length);
                }

                outputStream.Flush();
                // Finish writes the central directory, so it must run before ToArray or the bytes
                // are not a complete archive.
                outputStream.Finish();

                byte[] zip = memoryStream.ToArray();

                // For example, 3,145,728 bytes prints as 3.000.
                reportProcess($"Ficheros comprimidos. Tamaño: {zip.Length / 1024M / 1024M:F3} MB");

                return zip;
            }
        }

        private static IEnumerable<string> GetApplicationLogFiles(string folder)
        {
            // The pattern is unanchored, so any path containing ".log.txt" matches, including
            // rotated names like app.log.txt.1.
            return Directory.GetFiles(folder)
                .Where(file => Regex.IsMatch(file, @".*\.log\.txt(\.\d)?"));
        }

        private static IEnumerable<string> GetInstallLogFiles(string product)
        {
            // The name is tried as given and with its first letter replaced by Á; an empty name
            // makes Substring(1) throw.
            string[] products = { product, $"Á{product.Substring(1)}" };

            return new[] { "{0} - Actualizador.log", "{0} - Instalador.log", "{0}.Msi.Update.log", "{0}.Msi.Install.log" }
                .SelectMany(pattern => products.Select(p => string.Format(pattern, p)))
                .Select(file => Path.Combine(Path.GetTempPath(), file))
                .Where(File.Exists);
        }

        private static IEnumerable<string> GetApplicationLogDirectories(string product)
        {
            // The path is split at the segment equal to the current user name and rebuilt for
            // another account, e.g. C:\Users\X\AppData\Roaming keeps C:\Users and AppData\Roaming
            // around the new name; with no matching segment the whole path becomes the prefix and
            // the suffix is empty.
            string[] appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Split('\\');

            string before = string.Join("\\", appDataPath.TakeWhile(x => x != Environment.UserName).ToArray());
            string after = string.Join("\\", appDataPath.SkipWhile(x => x != Environment.UserName).Skip(1).ToArray());

            Func<string, string> buildAppDataPath = (user) => $@"{before}\{user}\{after}";

            // Distinct keeps a folder from being scanned twice when the current user is the fixed
            // account.
            return new[] { "AGORA_SERVICE", Environment.UserName }
                    .Distinct()
                    .Select(user => Path.Combine(buildAppDataPath(user), $@"CALVILIO Microelectronics\{product}"))
                    .Where(Directory.Exists);
        }

        private static bool TryReadFileContent(string file, out byte[] content, out string errorMessage)
        {
            errorMessage = string.Empty;
            content = new byte[] { };

            try
            {
                // FileShare.ReadWrite allows reading files another process still has open for
                // writing.
                using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    content = new byte[fileStream.Length];

                    const int chunkSize = 256 * 1024;

                    // Each pass advances by the bytes Read actually returned, at most 256 KB,
                    // until the buffer sized at open time is full.
                    for (int readOffset = 0; readOffset < content.Length; readOffset += fileStream.Read(content, readOffset, Math.Min(chunkSize, content.Length - readOffset)))
                    {
                        /*do nothing*/
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;

                return false;
            }
        }
    }
}
