/*
 * Drives a modal dialog that creates a backup and edits the stored server settings. Execute gives
 * the view the backup file extension and the loaded settings, attaches itself so the view's
 * Create, Save and Cancel calls reach this presenter, and then shows the view as an owned dialog.
 * A successful backup completes with NextAction.None, and saved settings complete with
 * NextAction.RestartService. Cancel and a failed backup call SetFailed instead.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using log4net;
using CALVILIO.POS.ApplicationCore;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public class CreateBackupPresenter : Presenter<NextAction>, ICreateBackupPresenter
    { 
        private readonly IBackupService backup;
        private readonly ILog log;
        private readonly ICreateBackupView view;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ISystemEnvironment environment;

        public CreateBackupPresenter(
            ICreateBackupView view,
            IBackupService backup,
            IObjectPersister<ServerSettings> settingsStore,
            ISystemEnvironment environment,
            ILog log)
        {
            this.view = view;
            this.environment = environment;
            this.log = log;
            this.settingsStore = settingsStore;
            this.backup = backup;
        }
         
        public override void Execute()
        {
            view.SetBackupFileExtension(backup.FileExtension);
            view.BindTo(settingsStore.Load());
            // The view needs this presenter before the dialog opens, because its user actions are
            // routed back through it.
            view.AttachPresenter(this);

            this.ShowOwnedDialog(view);
        }

        public void Cancel()
        {
            // Marks the outcome as failed before setting DialogResult to Cancel.
            this.SetFailed();
            view.DialogResult = DialogResult.Cancel;
        }

        public void Create(string backupFullName)
        {
            try
            {
                // The wait cursor is reset in the finally block, whether the backup succeeds or
                // throws.
                Cursor.Current = Cursors.WaitCursor;

                backup.Create(backupFullName);

                MessageBox.Show(
                    Localize.Text(Res.Msg.MSG_BACKUP_COMPLETED_SUCCESSFULLY),
                    Localize.Text(Res.Common.WARNING),
                    MessageBoxIcon.Information);

                // On success the result is OK with NextAction.None, so no further action follows
                // the backup.
                view.DialogResult = DialogResult.OK;
                Result = CALVILIO.POS.ApplicationCore.Presenters.Result<NextAction>.Completed(NextAction.None);
            }
            catch (Exception ex)
            {
                log.Error("No ha sido posible crear la copia de seguridad en {0}".F(backupFullName), ex);
                MessageBox.Show(Localize.Text(Res.Msg.MSG_BACKUP_FAILED, ex.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                // DialogResult is not set on failure, so this method does not close the dialog
                // after the warning.
                this.SetFailed();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void Save(ServerSettings serverSettings)
        {
            if (!environment.CanWriteToAppLocation)
            {
                // Without write access it asks to restart with elevation and returns without
                // saving and without setting Result or DialogResult.
                environment.TryRestartCurrentProcessAsAdmin(Localize.Text(
                    Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
                return;
            }

            settingsStore.Save(serverSettings);

            // New settings complete with RestartService, so the caller is told to restart the
            // service.
            Result = CALVILIO.POS.ApplicationCore.Presenters.Result<NextAction>.Completed(NextAction.RestartService);
            view.DialogResult = DialogResult.OK;
        }
    }
}
