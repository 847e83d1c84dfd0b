/*
 * Drives a dialog for restoring and deleting backups. Execute loads the server settings, lists the
 * automatic backups in the configured backup folder, and shows the view with this presenter
 * attached, so Restore, Delete, ReloadFrom, SetOptions and Close are what that view can call.
 * Restore first asks for confirmation, and asks again on hub-client installations. It then runs
 * the restore behind a progress view and reports the outcome as a NextAction result. Execute must
 * run before Restore or Delete, because both read the settings it loads.
 */
namespace CALVILIO.POS.ApplicationCore.Backup
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using Infrastructure.Backup;
    using Infrastructure.Configuration;
    using log4net;
    using Presenters;
    using Infrastructure.System;
    using UI;

    public class RestoreBackupPresenter : Presenter<NextAction>, IRestoreBackupPresenter
    {
        private readonly IRestoreHubClientBackupView restoreHubClientBackupView;
        private readonly IBackupService backup;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// Filled by Execute from settingsStore, or by the Settings setter. Execute replaces any
        /// value the setter gave with the stored one.
        /// </summary>
        private ServerSettings settings;

        private readonly IConfirmBackupRestoreView confirmView;
        private readonly IProgressView progressView;
        private readonly IRestoreBackupView view;
        private readonly ILog logger;
        /// <summary>
        /// Set only through SetOptions. Restore reads its RestoreMode when the restore runs.
        /// </summary>
        private RestoreOptions options;

        public RestoreBackupPresenter(IRestoreBackupView view,
            IConfirmBackupRestoreView confirmView,
            IBackupService backup,
            IObjectPersister<ServerSettings> settingsStore,
            ILog logger, IRestoreHubClientBackupView restoreHubClientBackupView, IProgressView progressView)
        {
            this.view = view;
            this.logger = logger;
            this.restoreHubClientBackupView = restoreHubClientBackupView;
            this.progressView = progressView;
            this.settingsStore = settingsStore;
            this.backup = backup;
            this.confirmView = confirmView;
        }

        internal ServerSettings Settings
        {
            set { this.settings = value; }
        }

        public override void Execute()
        {
            this.settings = this.settingsStore.Load();

            this.view.SetBackupFileExtension(this.backup.FileExtension);
            this.view.AttachPresenter(this);

            this.view.BindTo(this.settings);
            this.view.LoadBackups(this.backup.ListInOrderAutomaticsIn(this.settings.BackupFolder));

            this.ShowOwnedDialog(this.view);
        }

        public void Close()
        {
            // Cancelling leaves a failure result, so no service restart follows.
            this.Result = Result<NextAction>.Failure();
            this.view.DialogResult = DialogResult.Cancel;
        }

        public void Restore(string backupFileName)
        {
            // Set to failure first, so every early return and every exception leaves a failure
            // result; only a completed restore replaces it.
            this.Result = Result<NextAction>.Failure();
            try
            {
                this.confirmView.AttachPresenter(this);
                // Gives the confirm view a fresh RestoreOptions each time, so choices from an
                // earlier attempt are not shown again.
                this.confirmView.BindTo(new RestoreOptions());

                if (this.confirmView.ShowDialog(backupFileName) != DialogResult.OK) return;

                // Declining the hub-client confirmation ends the restore without an error message.
                if(!this.ConfirmRestoreHubClientBackup())
                    return;

                Cursor.Current = Cursors.WaitCursor;

                string errorMessage = "";
                this.progressView.Show(Localize.Text(Res.Msg.MSG_PROGRESS_VIEW_RESTORING_DATABASE),
                    Localize.Text(Res.Msg.MSG_PROGRESS_VIEW_INIT),
                    v => { this.backup.Restore(backupFileName, this.options.RestoreMode, s => { v.DynamicMessage = s; }, out errorMessage); }
                );
                // A failure reported through errorMessage becomes an exception, so it is logged
                // and shown in the same way as a thrown error.
                if (!string.IsNullOrEmpty(errorMessage))
                    throw new Exception(errorMessage);

                MessageBox.Show(Localize.Text(Res.Msg.MSG_BACKUP_RECOVERED_SUCCESSFULLY),
                    Localize.Text(Res.Common.WARNING),
                    MessageBoxIcon.Information);

                // The caller gets RestartService only when the restore succeeded.
                this.Result = Result<NextAction>.Completed(NextAction.RestartService);
            }
            catch (Exception ex)
            {
                this.logger.Error("No se ha podido recuperar el backup", ex);
                MessageBox.Show(Localize.Text(Res.Msg.MSG_ERROR_RESTORING_BACKUP, ex.Message),
                    Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Closes the restore view on success, on failure and on an early return; Result
                // tells these cases apart.
                this.view.DialogResult = DialogResult.OK;
            }
        }

        private bool ConfirmRestoreHubClientBackup()
        {
            // Only hub-client installations need the extra confirmation; all other installation
            // types continue straight away.
            if (this.settings.InstallationType != InstallationType.HubClient)
                return true;

            return this.restoreHubClientBackupView.ConfirmRestore();
        }

        public void Delete(string backupFileName)
        {
            if (MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CONFIRM_BACKUP_DELETION, backupFileName),
                Localize.Text(Res.Common.WARNING), MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                this.backup.Delete(backupFileName);
            }
            catch (Exception ex)
            {
                this.logger.Error("No se ha podido borrar el backup", ex);
                MessageBox.Show(Localize.Text(Res.Msg.MSG_ERROR_DELETING_BACKUP, ex.Message),
                    Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
            }
            // Reloads the list even after a failed delete, so the view shows what is actually in
            // the folder.
            this.ReloadFrom(this.settings.BackupFolder);
        }

        public void SetOptions(RestoreOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Can list a folder other than settings.BackupFolder; Delete always reloads from the
        /// configured folder.
        /// </summary>
        public void ReloadFrom(string path)
        {
            IList<BackupInfo> backupInfos = this.backup.ListInOrderAutomaticsIn(path);
            this.view.LoadBackups(backupInfos);
        }
    }
}
