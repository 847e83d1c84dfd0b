/*
 * Presenter used by both the restore list and the confirm dialog. It restores or deletes a backup
 * by its file name.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Backup;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public interface IRestoreBackupPresenter : IPresenter<Result<NextAction>>
    {
        void Close();
        void Restore(string backupFileName);
        void Delete(string backupFileName);
        void SetOptions(RestoreOptions options);
    }
}
