/*
 * Runs a background worker that checks about once a minute whether an automatic backup is due,
 * creates it when it is, and reports the outcome through events. Start creates the worker and Stop
 * sets the shared exit flag, signals the event and waits for the worker to end, so Start cannot
 * run again until Stop has cleared the thread. Each pass reloads the server settings, ensures the
 * backup folder exists, prunes old automatic backups and then asks the backup service whether a
 * new one is needed. A failing pass is logged and raised as BackupFailure, and the loop carries
 * on.
 */
using log4net;
using CALVILIO.Common.System;
using System.IO;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class BackupManager : IBackupManager
    {
        private readonly IBackupService backupService;
        /// <summary>
        /// Stop signals this event so the worker wakes from its one-minute wait at once instead of
        /// waiting out the timeout.
        /// </summary>
        private readonly AutoResetEvent exitEvent;
        private readonly ILog logger;
        private readonly IFileSystem system;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        private bool exit;
        /// <summary>
        /// Non-null while a worker exists: Start uses it to refuse a second worker and Stop uses it
        /// to tell whether there is one to end.
        /// </summary>
        private Thread? thread;

        public BackupManager(ILog logger, IBackupService backupService, IObjectPersister<ServerSettings> settingsStore, IFileSystem system)
        {
            this.logger = logger;
            this.system = system;
            this.backupService = backupService;
            this.settingsStore = settingsStore;
            this.exitEvent = new AutoResetEvent(false);
        }

        public event Action<Exception>? BackupFailure;
        public event Action? BackupSuccess;

        public void Start()
        {
            if (this.thread is not null) { throw new InvalidOperationException("Sólo se puede iniciar una hebra para realizar backups"); }

            this.exit = false;
            // A background thread does not keep the process alive if Stop is never called.
            this.thread = new Thread(this.ThreadProc)
            {
                IsBackground = true,
                Name = "Ágora - BackupManager"
            };
            this.thread.Start();
        }

        public void Stop()
        {
            if (this.thread is null) { return; }

            // The flag is set before the event so that the woken worker sees it and leaves the
            // loop rather than starting another pass.
            this.exit = true;
            this.exitEvent.Set(); //notify the exitEvent		

            // On timeout the exception skips clearing the thread, so Start keeps refusing until a
            // later Stop succeeds.
            if (!(thread.Join(TimeSpan.FromSeconds(30))))
                throw new TimeoutException("No ha sido posible detener la hebra BackupManager tras 30 segundos");

            this.thread = null;
        }

        private void ThreadProc()
        {
            while (!exit)
            {
                // The first check runs as soon as the worker starts, not after a minute.
                CreateBackup();
                exitEvent.WaitOne(TimeSpan.FromMinutes(1), true); //wait at most one minute to notify the exitEvent
            }
        }

        internal void CreateBackup()
        {
            
            try
            {
                // Settings are loaded on every pass, so a change takes effect on the next pass
                // without a restart.
                ServerSettings settings = this.settingsStore.Load();

                this.system.EnsureFolderExists(settings.BackupFolder);
                // Pruning runs on every pass before the creation check, even when AutoCreateBackup
                // is off.
                this.backupService.DeleteLastAutomaticBackupsFrom(settings.BackupFolder, settings.MaxRollBackupsNumber);

                if (settings.AutoCreateBackup && this.backupService.IsNecessaryToCreateBackupIn(settings.BackupFolder, settings.BackupFixedHours))
                {
                    this.logger.Debug("Creando backup automático...");
                    this.backupService.Create(Path.Combine(settings.BackupFolder, this.backupService.GetFileNameForAutomatic()));
                    this.logger.Debug("Creado backup automático.");
                    // Raised only when a backup was actually created; a pass that needs no backup
                    // raises nothing.
                    this.BackupSuccess?.Invoke();
                }
            }
            catch (Exception ex)
            {
                this.logger.WarnFormat("Ocurrió on error al crear un backup.\r\nError: {0}", ex);
                if(BackupFailure != null)
                {
                    // The localized wrapper keeps the original exception as its inner exception.
                    BackupFailure(new ApplicationException(Localize.Text(Res.Msg.MSG_AUTOMATIC_BACKUP_ERROR, ex.Message), ex));
                }
            }
        }
    }
}
