/*
 * Backup-creation presenter whose run yields a NextAction result. The view drives it through
 * Cancel, Create and Save.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public interface ICreateBackupPresenter : IPresenter<Result<NextAction>>
    {
        void Cancel();
        void Create(string backupFullName);
        void Save(ServerSettings settings);
    }
}
