/*
 * Collects a product's log files from per-user application data folders and the temp folder, packs
 * them into an in-memory zip and returns its bytes. ZipLogsFor gathers paths from
 * GetApplicationLogDirectories, filtered by GetApplicationLogFiles, plus GetInstallLogFiles. It
 * reads each path with TryReadFileContent and reports progress through the callback. A file that
 * cannot be read is reported and skipped, and the rest are still archived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ServerLogsZipCompressor : IServerLogsZipCompressor
    {
        public byte[] ZipLogsFor(string productName, Action<string> reportProcess)
        {
            var logFiles =
                GetApplicationLogDirectories(productName)
                    .SelectMany(GetApplicationLogFiles)
                    .Concat(GetInstallLogFiles(productName))
                    .ToArray();

            reportProcess(string.Format("Buscando ficheros de log de {0}...", productName));
            reportProcess(string.Format("  encontrados {0} ficheros de log.", logFiles.Length));

            using (var stream = new MemoryStream())
            using (var zipOut = new ZipOutputStream(stream) { UseZip64 = UseZip64.Dynamic })
            {
                // Level 9 is the strongest Deflate setting, giving a smaller archive for more CPU
                // time.
                zipOut.SetLevel(9);

                for (var i = 0; i < logFiles.Length; i++)
                {
                    reportProcess(string.Format("[{0}/{1}]: {2}", i + 1, logFiles.Length,
                        Path.GetFileName(logFiles[i])));

                    byte[] fileContent;
                    string errorMessage;
                    if (TryReadFileContent(logFiles[i], out fileContent, out errorMessage))
                    {
                        // The entry name is the path minus its root, so C:\Users\bob\a.log.txt is
                        // stored as Users\bob\a.log.txt and files from different folders keep
                        // distinct names; UnicodeText marks names as UTF-8 so accented names
                        // survive.
                        var zipEntry = new ZipEntry(logFiles[i].Substring(Path.GetPathRoot(logFiles[i]).Length));
                        zipEntry.Flags |= (int)GeneralBitFlags.UnicodeText;
                        zipOut.PutNextEntry(zipEntry);
                        zipOut.Write(fileContent, 0, fileContent.Length);
                    }
                    else
                    {
                        reportProcess(string.Format("  Error: {0}", errorMessage));
                    }
                }

                zipOut.Flush();
                // Finish writes the central directory; without it the bytes taken from the
                // MemoryStream would not form a readable archive.
                zipOut.Finish();
                var content = stream.ToArray();

                // Decimal division keeps the fraction: 1,572,864 bytes gives 1.500 MB.
                reportProcess(string.Format("Ficheros comprimidos. Tamaño: {0:F3} MB",
                    (decimal)content.Length / 1024 / 1024));

                return content;
            }
        }

        private static IEnumerable<string> GetApplicationLogFiles(string folder)
        {
            // The pattern is unanchored, so any path containing .log.txt matches, including
            // rotated names such as app.log.txt.1.
            return Directory.GetFiles(folder).Where(file => Regex.IsMatch(file, @".*\.log\.txt(\.\d)?"));
        }

        private static IEnumerable<string> GetInstallLogFiles(string product)
        {
            const string msiUpdateLogPattern = "{0}.Msi.Update.log";
            const string msiInstallLogPattern = "{0}.Msi.Install.log";
            const string updaterLogPattern = "{0} - Actualizador.log";
            const string installerLogPattern = "{0} - Instalador.log";

            const string accentProductPrefix = "Á";
            // Each file name is tried with the product name as given and with its first character
            // replaced by Á, so Bxyz also yields Áxyz; an empty product name makes Substring
            // throw.
            var products = new[] { product, accentProductPrefix + product.Substring(1) };

            var fileNames = new[]
            {
                updaterLogPattern,
                installerLogPattern,
                msiUpdateLogPattern,
                msiInstallLogPattern
            }
            .SelectMany(pattern => products.Select(p => string.Format(pattern, p)))
            .Select(file => Path.Combine(Path.GetTempPath(), file));

            return fileNames.Where(File.Exists);
        }

        private static IEnumerable<string> GetApplicationLogDirectories(string product)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var folders = appData.Split(Path.DirectorySeparatorChar);

            // The path is split at the segment equal to the current user name:
            // C:\Users\bob\AppData\Roaming gives before C:\Users and after AppData\Roaming, so
            // another user name can be put in between; if the name is absent, before is the whole
            // path and after is empty.
            var before = string.Join(Path.DirectorySeparatorChar.ToString(), folders.TakeWhile(x => x != Environment.UserName).ToArray());
            var after = string.Join(Path.DirectorySeparatorChar.ToString(), folders.SkipWhile(x => x != Environment.UserName).Skip(1).ToArray());
            Func<string, string> buildAppDataPath = (user) => string.Format(@"{0}\{1}\{2}", before, user, after);

            const string user = "AGORA_SERVICE";
            // Distinct keeps the same folder from being searched twice when the current user name
            // equals the constant.
            var appDataPaths = new[] { user, Environment.UserName }
                .Distinct()
                .Select(x => Path.Combine(buildAppDataPath(x), @"CALVILIO Microelectronics\" + product));

            return appDataPaths.Where(Directory.Exists);
        }

        private static bool TryReadFileContent(string file, out byte[] content, out string errorMessage)
        {
            errorMessage = string.Empty;
            content = new byte[0];

            try
            {
                // FileShare.ReadWrite allows reading a file that a logger still holds open for
                // writing.
                using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    content = new byte[fileStream.Length];
                    for (var readIndex = 0; readIndex < content.Length; )
                    {
                        // Read may return fewer bytes than asked, so the index advances by the
                        // actual count, in chunks of at most 256 KB.
                        readIndex += fileStream.Read(content, readIndex, Math.Min(256 * 1024, content.Length - readIndex));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes a false result carrying its message, which ZipLogsFor
                // reports before moving on.
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
