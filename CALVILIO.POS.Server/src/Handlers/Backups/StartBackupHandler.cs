/*
 * Starts a backup on a thread-pool thread unless one is already running, and answers at once.
 * GetBackupFullFileName builds the backup path and is shared with DeleteBackupHandler. It rejects
 * any name that would land outside the backup folder.
 */
using System;
using System.IO;
using System.Threading;
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Backups
{
    public class StartBackupHandler : AutoCommitMessageHandler<StartBackupRequest>
    {
        private readonly IBackupService service;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public StartBackupHandler(IBackupService service,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.service = service;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(StartBackupRequest request)
        {
            // While a backup is in progress the request is ignored, but it still gets an empty
            // StartBackupResponse.
            if (!service.IsBackupOperationInProgress)
            {
                var settings = this.settingsStore.Load();
                // The path is built and checked before queuing, so an invalid name throws here, on
                // the request thread, rather than inside the worker.
                var fullFileName = GetBackupFullFileName(settings.BackupFolder, request.Name, service.FileExtension);

                //It's executed in a separate thread because the operation could last several minutes.
                ThreadPool.QueueUserWorkItem(_ => service.Create(fullFileName));
            }

            return new StartBackupResponse();
        }

        /// <summary>
        /// Combines folder and name and replaces any extension. It then resolves both to full paths
        /// and requires the file's directory to equal the folder. For example, folder B, name
        /// daily.old and .bak give B/daily.bak, which is accepted. Names like ../x or sub/x resolve
        /// elsewhere and throw ArgumentException.
        /// </summary>
        public static string GetBackupFullFileName (string backupFolder, string backupName, string fileExtension)
        {
           var fullFileName = Path.ChangeExtension(Path.Combine(backupFolder, backupName), fileExtension);

           // An empty folder stands for the current directory, matching Path.Combine with an empty
           // folder, which yields just the name. Trailing separators are trimmed so that B/ and B
           // compare equal.
           var folderFullPath = Path.TrimEndingDirectorySeparator(
               Path.GetFullPath(string.IsNullOrEmpty(backupFolder) ? "." : backupFolder));
           var fileDirectory = Path.GetDirectoryName(Path.GetFullPath(fullFileName));

           // The comparison is ordinal, so a folder differing only in letter case counts as a
           // mismatch.
           if (fileDirectory == null ||
               !string.Equals(Path.TrimEndingDirectorySeparator(fileDirectory), folderFullPath, StringComparison.Ordinal))
           {
               throw new ArgumentException("Invalid backup name", nameof(backupName));
           }

           return fullFileName;
        }
    }
}
