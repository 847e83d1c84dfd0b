/*
 * Starts and stops backups and exposes a BackupFailure event carrying an exception and a
 * BackupSuccess event.
 */
namespace CALVILIO.POS.Server.Services
{
    using System;

    public interface IBackupManager
    {
        void Start();
        void Stop();

        event Action<Exception> BackupFailure;
        event Action BackupSuccess;
    }
}
