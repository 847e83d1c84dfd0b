/*
 * Manages database backups on top of an IDBBackup. It creates and restores backups with a
 * connection string that is read on each call from a configuration file in the application
 * directory. It also lists backup files in a folder, decides when an automatic backup is due and
 * picks old automatic backups to remove. Automatic backups are recognised only by the file-name
 * pattern that GetFileNameForAutomatic produces and ListInOrderAutomaticsIn matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Common.Localization;
using SystemTime = CALVILIO.Common.System.SystemTime;

namespace CALVILIO.POS.Infrastructure.Backup.Impl
{
    public class BackupService : IBackupService
    {
        private readonly IFileSystem fileSystem;
        private readonly IDBBackup dbBackup;
        private readonly ILog log;
        private readonly IPostBackupProcessor postBackupProcessor;
        private readonly string hibernateFileName;
        /// <summary>
        /// Written by Create and read from other threads through IsBackupOperationInProgress;
        /// volatile keeps those reads current.
        /// </summary>
        private volatile bool isBackupOperationInProgress;

        public BackupService(IFileSystem fileSystem, IDBBackup dbBackup, ILog log, IPostBackupProcessor postBackupProcessor, string hibernateFileName = "hibernate.cfg.xml")
        {
            this.fileSystem = fileSystem;
            this.dbBackup = dbBackup;
            this.log = log;
            this.postBackupProcessor = postBackupProcessor;
            this.hibernateFileName = hibernateFileName;
        }

        private string ConnectionString
        {
            get
            {
                // Looked up on every access, so a removed configuration file is noticed at the
                // next backup or restore as an ApplicationException.
                var hibernateFullName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hibernateFileName);
                if (!fileSystem.ExistsFile(hibernateFullName))
                    throw new ApplicationException(Localize.Text(Res.Msg.MSG_CONFIGURATION_FILE_NOT_AVAILABLE));
                return new HibernateSettingsStore(hibernateFullName).Load().ConnectionString;
            }
        }

        public void Create(string filename)
        {
            isBackupOperationInProgress = true;
            // The reset lambda is tied to the using scope, so the flag returns to false even when
            // dbBackup.Create throws. The log line after the block runs only on success.
            using (new DisposableAction(() => { isBackupOperationInProgress = false; }))
            {
                dbBackup.Create(ConnectionString, filename);
            }
            log.InfoFormat("Creada copia de seguridad en el fichero {0}", filename);
        }

        public void Restore(string filename, RestoreMode mode, Action<string> report, out string errorMessage)
        {
            // Restore throws nothing. Any exception's message goes to errorMessage, which stays
            // empty on success.
            errorMessage = "";

            try
            {
                report("Restaurando base de datos");
                dbBackup.Restore(ConnectionString, filename);
                log.WarnFormat("Recuperada copia de seguridad desde el fichero {0}", filename);
                // Reached only after the restore succeeded, so a failed restore is never marked as
                // restored.
                postBackupProcessor.MarkAsRestored(mode);
            }
            catch (Exception e)
            {
                log.Error("No se pudo recuperar la copia de seguridad desde el fichero {0}".F(filename), e);
                errorMessage = e.Message;
            }
        }

        public void Delete(string filename)
        {
            fileSystem.DeleteFile(filename);
        }

        public virtual IEnumerable<BackupInfo> GetAvailableBackupsIn(string path)
        {
            // Returns every file with the backup extension, automatic or not, newest creation time
            // first.
            return Directory.GetFiles(path, "*.{0}".F(FileExtension))
                .Select(BackupInfo.FromFile)
                .OrderByDescending(x => x.Date)
                .ToArray();
        }

        public IList<BackupInfo> ListInOrderAutomaticsIn(string path)
        {
            // Matches auto_, six digits, an optional underscore with six more digits, then the
            // extension, in any letter case. The yyMMdd_HHmmss names from GetFileNameForAutomatic
            // fit the long form. The result is ordered oldest first.
            var backupFileRegex = new Regex(@"^auto_\d{6}(_\d{6})?\." + dbBackup.FileExtension + "$", RegexOptions.IgnoreCase);
            return GetAvailableBackupsIn(path)
                .Where(x => backupFileRegex.IsMatch(Path.GetFileName(x.FileName)))
                .OrderBy(x => x.Date)
                .ToArray();
        }

        public void DeleteLastAutomaticBackupsFrom(string path, int maxRollBackupNumber)
        {
            foreach (var backupToDelete in GetBackupsToDelete(path, maxRollBackupNumber)) {
                fileSystem.DeleteFile(backupToDelete.FileName);
            }
        }

        /// <summary>
        /// Lazily yields the oldest automatic backups beyond the limit. For example, with 7 backups
        /// and a limit of 5, two are deleted: indices 0 and 1. The list is an array before yielding
        /// starts, so DeleteLastAutomaticBackupsFrom can delete files while iterating.
        /// </summary>
        public IEnumerable<BackupInfo> GetBackupsToDelete(string path, int maxRollBackupNumber)
        {
            var backups = ListInOrderAutomaticsIn(path);
            if (backups.Count <= maxRollBackupNumber) {
                yield break;
            }

            var numberOfBackupsToDelete = backups.Count - maxRollBackupNumber;
            for (var i = 0; i < numberOfBackupsToDelete; i++) {
                yield return backups[i];
            }
        }

        public bool IsNecessaryToCreateBackupIn(string path, TimeSpan[] backupFixedHours)
        {
            var backups = ListInOrderAutomaticsIn(path);
            // With no automatic backup yet, one is due. Otherwise only the newest one counts,
            // which is the last in ascending order.
            if (backups.Count == 0) return true;
            var lastBackup = backups[backups.Count - 1];
            return ShouldCreateBackup(lastBackup.Date, backupFixedHours);
        }

        /// <summary>
        /// A backup is due when the last one is a day or more old, or when it predates the latest
        /// fixed hour already passed today. For example, with hours 08:00 and 20:00 and the time
        /// now at 14:00, the reference is today at 08:00. A last backup at 07:30 gives true; one at
        /// 09:00 gives false.
        /// </summary>
        public static bool ShouldCreateBackup(DateTime lastBackupDate, params TimeSpan[] fixedHours)
        {
            var now = SystemTime.Now();
            
            if ((now - lastBackupDate).TotalDays >= 1)
                return true;

            var lastDailyFixedHour = fixedHours
                .Select(x => now.Date.Add(x))
                .OrderBy(x => x)
                .ToArray()
                .LastOrDefault(x => x <= now);

            // No fixed hour has passed yet today, or none are given; for example, at 06:00 with
            // hours 08:00 and 20:00, LastOrDefault yields DateTime.MinValue.
            if (lastDailyFixedHour == DateTime.MinValue)
                return false;

            return lastBackupDate < lastDailyFixedHour;
        }

        public string GetFileNameForAutomatic()
        {
            return String.Format("auto_{0}.{1}", SystemTime.Now().ToString("yyMMdd_HHmmss"), dbBackup.FileExtension);
        }

        public string FileExtension
        {
            get { return dbBackup.FileExtension; }
        }

        public bool IsBackupOperationInProgress
        {
            get { return isBackupOperationInProgress; }
        }
    }
}
