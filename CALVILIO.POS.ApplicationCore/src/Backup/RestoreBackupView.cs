/*
 * Fills a backup-restore window and passes the user's choices to a presenter, which decides what
 * restore, delete and close actually do. The presenter feeds it the backup folder, the list of
 * backups and the file extension. Picking an item in the list binds that backup's name, date and
 * size to labels. Restore and delete send the selected backup's file name to the presenter, and a
 * manual restore sends a path chosen in the file dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public partial class RestoreBackupView : AdminBaseForm, IRestoreBackupView
    {
        private readonly IErrorProvider errorProvider;
        private ScreenBinder<BackupInfo> backupInfoBinder;
        private IRestoreBackupPresenter presenter;

        /// <summary>
        /// The error provider must be stored before ConfigureView runs, because ConfigureView
        /// builds the screen binder with it.
        /// </summary>
        public RestoreBackupView(IErrorProvider errorProvider)
        {
            InitializeComponent();
            this.errorProvider = errorProvider;
            ConfigureView();
        }

        /// <summary>
        /// Runs on the form's Load event and replaces the designer's fixed texts with localized
        /// ones.
        /// </summary>
        private void LocalizeView()
        {
            fileDialog.Title = Localize.Text(Res.Cfg.RESTORE_BACKUP_SAVE_DIALOG_TITLE);
            // Makes the dialog refuse paths that don't exist, so RestoreManualBackup only receives
            // files that exist.
            fileDialog.CheckFileExists = true;

            Text = Localize.Text(Res.Cfg.RESTORE_BACKUP);
            grpAutomaticBackups.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_AUTOMATIC_BACKUPS_GRP);
            lblBackupsAvailables.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_AVAILABLE_BACKUPS_LBL);
            lblFile.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_FILE_LBL);
            lblDateLabel.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_DATE_LBL);
            lblSizeLabel.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_SIZE_LBL);
            lblRecoverBackup.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_RECOVER_LBL);

            btnClose.Text = Localize.Text(Res.Common.CLOSE_BTN);
            btnDelete.Text = Localize.Text(Res.Common.DELETE_BTN);
            btnRestoreAutomaticBackup.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_RESTORE_AUTOMATIC_BACKUP_BTN);
            btnRestoreManualBackup.Text = Localize.Text(Res.Cfg.RESTORE_BACKUP_RESTORE_MANUAL_BACKUP_BTN);
        }

        #region IRestoreBackupView Members

        public void BindTo(ServerSettings settings)
        {
            lblBackupFolder.Text = settings.BackupFolder;
        }

        public void LoadBackups(IList<BackupInfo> backups)
        {
            // Clearing the data source first drops the old binding, so the list is rebuilt from
            // the new list and its Name display.
            lstBackups.DataSource = null;
            lstBackups.DisplayMember = "Name";
            lstBackups.DataSource = backups;
            lstBackups.Update();
        }

        public void SetBackupFileExtension(string compressedFileExtension)
        {
            // TrimEnd strips every trailing 'z', not just one. For example, ".dbz" gives ".db", so
            // the filter lists both the compressed and the plain form.
            string plainExtension = compressedFileExtension.TrimEnd('z');
            fileDialog.Filter = Localize.Text(Res.Cfg.RESTORE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER, compressedFileExtension, plainExtension);
        }

        public void AttachPresenter(IRestoreBackupPresenter presenter)
        {
            this.presenter = presenter;
        }

        #endregion

        private void ConfigureView()
        {
            backupInfoBinder = new ScreenBinder<BackupInfo>(errorProvider);

            // The handlers read the presenter field only when they fire, so AttachPresenter must
            // have been called before the user can close the form.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(this).KeyDown(Keys.Escape).Do(() => presenter.Close())
               .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // The casts assume Date is a DateTime and MegaBytesSize is a double. For example, a
            // size of 12.345 shows as "12.35".
            Configure.The<BackupInfo>(backupInfoBinder)
                .And.BindProperty(x => x.Name).To(lblFileName)
                .And.BindProperty(x => x.Date).To(lblDate)
                    .FormatWith(o => ((DateTime)o).ToString("dd/MM/yyyy"))
                .And.BindProperty(x => x.MegaBytesSize).To(lblSize)
                    .FormatWith(o => ((double)o).ToString("F2"));

            Configure.TheScreen()
                .And.On(btnRestoreAutomaticBackup).Click.Do(RestoreAutomaticBackup)
                .And.On(btnDelete).Click.Do(DeleteBackup)
                .And.On(btnRestoreManualBackup).Click.Do(RestoreManualBackup)
                .And.On(btnClose).Click.Do(() => presenter.Close())
                .And.On(this).KeyDown(Keys.Escape).Do(() => presenter.Close())
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Mantis #10120: Load Date and Size for selected Backup on List
            lstBackups.SelectedIndexChanged += new EventHandler(lstBackups_SelectedIndexChanged);
        }

        /// <summary>
        /// Mantis #10120: Change Binding when new Backup are loaded to visualize Data and Size.
        /// </summary>
        private void lstBackups_SelectedIndexChanged(object sender, EventArgs e)
        {
            BackupInfo backupInfo = lstBackups.SelectedItem as BackupInfo;
            // A cleared selection, as when LoadBackups resets the data source, leaves the labels
            // showing the last bound backup.
            if (backupInfo != null)
            {
                backupInfoBinder.BindTo(backupInfo);
            }
        }

        private void RestoreAutomaticBackup()
        {
            BackupInfo backupInfo = lstBackups.SelectedItem as BackupInfo;
            if (backupInfo != null)
            {
                // The presenter gets the backup's FileName, not the Name shown in the list.
                // Nothing happens when no item is selected.
                presenter.Restore(backupInfo.FileName);
            }
        }

        private void DeleteBackup()
        {
            BackupInfo backupInfo = lstBackups.SelectedItem as BackupInfo;
            if (backupInfo != null)
            {
                presenter.Delete(backupInfo.FileName);
            }
        }

        private void RestoreManualBackup()
        {
            // A cancelled dialog sends nothing to the presenter.
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                presenter.Restore(fileDialog.FileName);
            }
        }
    }
}
