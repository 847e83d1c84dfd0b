/*
 * Turns updater bytes into a runnable file in the temp folder and starts it. Any old copy is
 * deleted first. The bytes are then either written as they are, when they already look like an
 * executable, or gunzipped into the same path. Because the file name is fixed, each launch
 * replaces the file left by the previous one.
 */
using System.IO;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Update.Impl
{
    public class UpgradeLauncher : IUpgradeLauncher
    {
        private readonly IFileSystem fileSystem;
        private readonly ICompressor compressor;
        private readonly IProcessManager processManager;

        public UpgradeLauncher(IFileSystem fileSystem, ICompressor compressor, IProcessManager processManager)
        {
            this.fileSystem = fileSystem;
            this.compressor = compressor;
            this.processManager = processManager;
        }

        public void LaunchUpgrade(byte[] updaterContent)
        {
            var tempFile = GetTempFile();

            // The old file is removed before anything new is written, so the launched file only
            // ever holds this call's content.
            DeleteTempFileIfExists(tempFile);

            if (IsAnExeFile(updaterContent))
            {
                SaveToFile(updaterContent, tempFile);
            }
            else
            {
                // Any content that does not start with MZ is handed to the gzip decompressor.
                DecompressToFile(updaterContent, tempFile);
            }

            LaunchFromFile(tempFile);
        }

        private void DeleteTempFileIfExists(string file)
        {
            if (fileSystem.ExistsFile(file))
            {
                fileSystem.DeleteFile(file);
            }
        }

        private void LaunchFromFile(string file)
        {
            processManager.Run(file);
        }

        private void DecompressToFile(byte[] updaterContent, string file)
        {
            compressor.DecompressGzip(updaterContent, file);
        }

        private void SaveToFile(byte[] updaterContent, string file)
        {
            fileSystem.WriteAllBytes(file, updaterContent);
        }

        /// <summary>
        /// Checks whether the first two bytes are the ASCII letters M and Z. Content must be longer
        /// than two bytes to qualify, so the bare pair {77, 90} goes to decompression instead.
        /// </summary>
        private static bool IsAnExeFile(byte[] updaterContent)
        {
            // MZSomething should be the content of the file, meaning exe (minimun check)
            return updaterContent.Length > 2 && updaterContent[0] == 'M' && updaterContent[1] == 'Z';
        }

        public virtual string GetTempFile()
        {
            return Path.Combine(Path.GetTempPath(), @"agora-update.exe");
        }
    }
}
