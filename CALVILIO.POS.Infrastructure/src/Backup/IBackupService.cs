/*
 * Declares backup file operations: create, restore with a restore mode, a progress callback and an
 * error message returned through an out parameter, and delete. It also covers automatic backups:
 * naming them, listing them in order, pruning them to a maximum count, deciding from fixed hours
 * whether one is due, and reporting whether an operation is running.
 */
using CALVILIO.POS.Infrastructure.Configuration.Impl;

namespace CALVILIO.POS.Infrastructure.Backup
{
    public interface IBackupService
    {        
        void Create(string filename);
        
        void Restore(string filename, RestoreMode mode, Action<string> report, out string errorMessage);
        
        void Delete(string filename);

        string GetFileNameForAutomatic();

        string FileExtension { get; }

        IList<BackupInfo> ListInOrderAutomaticsIn(string path);

        void DeleteLastAutomaticBackupsFrom(string path, int maxRollBackupNumber);

        bool IsNecessaryToCreateBackupIn(string path, TimeSpan[] backupFixedHours);

        bool IsBackupOperationInProgress { get; }

        IEnumerable<BackupInfo> GetAvailableBackupsIn(string path);
    }
}
