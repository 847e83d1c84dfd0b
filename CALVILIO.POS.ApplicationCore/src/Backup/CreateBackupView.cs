/*
 * Edits the backup settings: the folder, the number of copies kept, automatic creation, and a
 * schedule that is either every 24 hours or a list of fixed times. It also starts an immediate
 * backup to a file the user picks. A ScreenBinder over ServerSettings carries the three simple
 * fields and checks them with the injected validator. Button clicks and key presses are wired to
 * private handlers. Between BindTo and OK, the fixed hours exist only as "HH:mm" strings in the
 * list box; SaveSettings turns them back into TimeSpans before passing the model to the presenter.
 * Saving, creating and cancelling all go through the presenter set by AttachPresenter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Validation;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.ApplicationCore.Backup
{
	public class CreateBackupView : AdminBaseForm, ICreateBackupView
	{
	    /// <summary>
	    /// Shared by two users: the settings binder for field errors, and AddFixedHour for the hour
	    /// box.
	    /// </summary>
	    private readonly IErrorProvider errorProvider;
		private ICreateBackupPresenter presenter;
		private ScreenBinder<ServerSettings> settingsBinder;
        /// <summary>
        /// Given to the binder through ValidateWith, so it judges only the bound fields and never
        /// the hour list.
        /// </summary>
        private readonly IBackupSettingsValidator validator;
        private System.ComponentModel.IContainer components;

		public CreateBackupView(IErrorProvider errorProvider, IBackupSettingsValidator validator)
		{
			// This must run first, because the lines below and ConfigureView use the controls it
			// creates.
			InitializeComponent();
            this.errorProvider = errorProvider;
		    this.validator = validator;
			// Turning off CheckFileExists lets the user name a new backup file that does not exist
			// yet.
			saveFileDialog.CheckFileExists = false;
			// This default stays until SetBackupFileExtension replaces it.
			saveFileDialog.DefaultExt = "bak";
			ConfigureView();
		}

		#region Implementation of IView

		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Button btnCreateBackup;
		private System.Windows.Forms.TextBox txtBackupFolder;
		private System.Windows.Forms.TextBox txtMaxRollBackup;
		private System.Windows.Forms.Button btnSelectBackupFolder;
		private System.Windows.Forms.Label lblSaveBackups;
		private System.Windows.Forms.Label lblSecurityBackups;
		private System.Windows.Forms.Label lblKeepLast;
		private System.Windows.Forms.CheckBox chkAutoCreateBackup;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowser;
		private System.Windows.Forms.GroupBox grpProgramBackups;
		private System.Windows.Forms.GroupBox grpCreateBackup;
		private System.Windows.Forms.Label lblCreateBackupRightNow;
		private System.Windows.Forms.MaskedTextBox txtFixedHour;
		private System.Windows.Forms.RadioButton rbtFixedHours;
		private System.Windows.Forms.RadioButton rbtEvery24hours;
		private System.Windows.Forms.Button btnRemoveFixedHour;
		private System.Windows.Forms.Button btnAddFixedHour;
		private System.Windows.Forms.ListBox lstFixedHours;
		private System.Windows.Forms.Panel pnlFixedHours;

        /// <summary>
        /// Wired to the form's Load event, so the localized texts replace the designer texts before
        /// the form first appears.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.CREATE_BACKUP);

            grpProgramBackups.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_PROGRAM_BACKUPS_GRP);
            chkAutoCreateBackup.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_AUTOCREATE_BACKUP_CHK);
            lblKeepLast.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_KEEP_LAST_COPIES_LBL);
            lblSecurityBackups.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_BACKUPS_LBL);

            rbtEvery24hours.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_EVERY_24_HOURS_RBT);
            rbtFixedHours.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_FIXED_HOURS_RBT);
            lblSaveBackups.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_SAVE_BACKUPS_LBL);
            grpCreateBackup.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_CREATE_BACKUP_GRP);
            lblCreateBackupRightNow.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_RIGHT_NOW_LBL);
            btnCreateBackup.Text = Localize.Text(Res.Cfg.CREATE_BACKUP_CREATE_BTN);

            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);

            saveFileDialog.Title = Localize.Text(Res.Cfg.CREATE_BACKUP_SAVE_DIALOG_TITLE);
        }

        public void AttachPresenter(ICreateBackupPresenter presenter)
		{
			this.presenter = presenter;
		}

		public void BindTo(ServerSettings settings)
		{
			// The "HH:mm" strings in the list are the only record of the fixed hours until Save;
			// UpdateHours parses them back with the same format, so both sides must change
			// together.
			txtFixedHour.Text = string.Empty;
            // Sorting keeps the hours in time order because "HH:mm" is zero-padded, so text order
            // matches clock order, e.g. "09:00" before "15:00". It also replaces the sample hours
            // added by the designer.
            lstFixedHours.Sorted = true;
            lstFixedHours.Items.Clear();
            // A TimeSpan of 9:30 added to today gives today at 09:30 and shows as "09:30". Only
            // the time of day is shown, so a span of a day or more loses its days.
            lstFixedHours.Items.AddRange(settings.BackupFixedHours.Select(x => (DateTime.Today.Add(x).ToString("HH:mm"))).ToArray());

            // An empty hour list is what means "every 24 hours", so the radio buttons and panel
            // are derived from its length rather than stored separately.
            rbtEvery24hours.Checked = (settings.BackupFixedHours.Length == 0);
            rbtFixedHours.Checked = (settings.BackupFixedHours.Length > 0);
            pnlFixedHours.Enabled = settings.BackupFixedHours.Length > 0;

            // The binder fills only the folder, copy count and auto-create fields; the fixed hours
            // are handled by hand above because no control is bound to them.
            settingsBinder.BindTo(settings);
		}

	    public void SetBackupFileExtension(string fileExtension)
	    {
	        saveFileDialog.DefaultExt = fileExtension;
            // The default extension and the file filter use the same value, for example "bak".
            saveFileDialog.Filter = Localize.Text(Res.Cfg.CREATE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER, fileExtension);
	    }

	    private void ConfigureView()
		{
            settingsBinder = new ScreenBinder<ServerSettings>(errorProvider);
            // Only these three properties are bound; BackupFixedHours has no control and is
            // written by hand in SaveSettings.
            Configure.The<ServerSettings>(settingsBinder)
                .And.BindProperty(x => x.BackupFolder).To(txtBackupFolder)
				.And.BindProperty(x => x.MaxRollBackupsNumber).To(txtMaxRollBackup)
				.And.BindProperty(x => x.AutoCreateBackup).To(chkAutoCreateBackup)
                .And.ValidateWith(validator);

            // Escape and Cancel both only call presenter.Cancel; the view sets no DialogResult for
            // them itself.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
				.And.On(btnCancel).Click.Do(() => presenter.Cancel())
                .And.On(btnSelectBackupFolder).Click.Do(SelectBackupFolder)
				.And.On(btnCreateBackup).Click.Do(CreateManualBackup)
                .And.On(txtFixedHour).KeyDown(Keys.Enter).Do(AddFixedHour)
                .And.On(btnAddFixedHour).Click.Do(AddFixedHour)
                .And.On(btnRemoveFixedHour).Click.Do(RemoveFixedHour)
                .And.On(btnOk).Click.Do(SaveSettings)
                .And.The(btnAddFixedHour).HasImage(SkinManager.CurrentSkin.Icons.Add16)
                .And.The(btnRemoveFixedHour).HasImage(SkinManager.CurrentSkin.Icons.Delete16)
				.And.On(this).KeyDown(Keys.Escape).Do(() => presenter.Cancel())
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
                .And.The(btnSelectBackupFolder).HasImage(SkinManager.CurrentSkin.Icons.SearchFile16);

            // The panel is disabled whenever the every-24-hours option is selected, so hours
            // cannot be edited while they would be discarded on save.
            rbtFixedHours.CheckedChanged += (x, y) => pnlFixedHours.Enabled = rbtFixedHours.Checked;
        }

        private void AddFixedHour()
        {
            DateTime now;
            // Invalid input such as "25:00" or a half-filled mask fails the parse and shows an
            // error next to the box; the list is left unchanged.
            if (DateTime.TryParseExact(txtFixedHour.Text, "HH:mm", CultureInfo.CurrentCulture, DateTimeStyles.None, out now))
            {
                // Reformatting normalises the entry, so the duplicate check compares the same text
                // that the list holds.
                var added = now.ToString("HH:mm");

                // A time already in the list is ignored but the box is still cleared, so adding a
                // duplicate is silent rather than an error.
                if (!lstFixedHours.Items.Contains(added))
                {
                    // Once BindTo has set Sorted, a new entry lands in time order; for example,
                    // "12:00" goes between "09:00" and "15:00".
                    lstFixedHours.Items.Add(added);
                }

                txtFixedHour.Text = string.Empty;
                // A successful add also clears any earlier format error on the box.
                errorProvider.SetError(txtFixedHour, string.Empty);
            }
            else
            {
                errorProvider.SetError(txtFixedHour, Localize.Text(Res.Msg.MSG_INVALID_FORMAT));
            }
        }

        private void RemoveFixedHour()
        {
            // With nothing selected, the click does nothing.
            if (lstFixedHours.SelectedItem != null)
            {
                lstFixedHours.Items.Remove(lstFixedHours.SelectedItem);

                // After a removal the first remaining hour is selected, so repeated clicks on
                // remove keep deleting; with an empty list nothing is selected.
                if (lstFixedHours.Items.Count > 0)
                {
                    lstFixedHours.SelectedItem = lstFixedHours.Items[0];
                }
            }
        }

        /// <summary>
        /// The hours are written only after the bound fields pass validation, so a failed
        /// validation saves nothing and leaves the dialog open.
        /// </summary>
        private void SaveSettings()
        {
			if (settingsBinder.UpdateModel())
			{
                // With fixed hours chosen but the list empty, an empty array is saved, which
                // BindTo later shows as every 24 hours.
                if (rbtFixedHours.Checked)
                {
                    UpdateHours();
                }
                else
                {
                    // Every-24-hours is stored as an empty array, never null, and any hours still
                    // in the list are discarded.
                    settingsBinder.GetModel().BackupFixedHours = new TimeSpan[0];
                }

				// The presenter gets the model whether or not the hours changed, and closing the
				// dialog is left to it.
				presenter.Save(settingsBinder.GetModel());
			}
		}

        /// <summary>
        /// The array follows list order, so ["09:00", "15:00"] gives [09:00:00, 15:00:00], and an
        /// empty list gives an empty array.
        /// </summary>
        private void UpdateHours()
        {
            // Every list item came from "HH:mm" formatting, so ParseExact is expected to succeed;
            // TimeOfDay turns "15:00" into 15:00:00.
            settingsBinder.GetModel().BackupFixedHours = lstFixedHours.Items
                .Cast<string>()
                .Select(x => DateTime.ParseExact(x, "HH:mm", CultureInfo.CurrentCulture).TimeOfDay).ToArray();
        }

        /// <summary>
        /// Opening the save dialog does not run UpdateModel, so unsaved edits in the form are not
        /// sent along with this request.
        /// </summary>
        private void CreateManualBackup()
		{
			// The manual backup bypasses the settings binder and validation; only the chosen file
			// path is passed on, and cancelling the dialog does nothing.
			if(saveFileDialog.ShowDialog(this) == DialogResult.OK)
				presenter.Create(saveFileDialog.FileName);
		}

		private void SelectBackupFolder()
		{
            // The description is set on each showing so it follows the current language.
            folderBrowser.Description = Localize.Text(Res.Cfg.CREATE_BACKUP_FOLDER_BROWSER_DESCRIPTION);
            folderBrowser.ShowNewFolderButton = true;

			// The chosen path only fills the bound text box; it reaches the model on the next
			// successful UpdateModel, and a cancelled browser leaves the box unchanged.
			if (folderBrowser.ShowDialog(this) == DialogResult.OK)
				txtBackupFolder.Text = folderBrowser.SelectedPath;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer
		/// <summary>
		/// The mask "00:00" on txtFixedHour only limits the box to four digits. Range checks such
		/// as hours above 23 are done by the parse in AddFixedHour.
		/// </summary>
		private void InitializeComponent()
		{
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.btnCreateBackup = new System.Windows.Forms.Button();
			this.txtBackupFolder = new System.Windows.Forms.TextBox();
			this.txtMaxRollBackup = new System.Windows.Forms.TextBox();
			this.btnSelectBackupFolder = new System.Windows.Forms.Button();
			this.lblSaveBackups = new System.Windows.Forms.Label();
			this.lblSecurityBackups = new System.Windows.Forms.Label();
			this.lblKeepLast = new System.Windows.Forms.Label();
			this.chkAutoCreateBackup = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.grpProgramBackups = new System.Windows.Forms.GroupBox();
			this.pnlFixedHours = new System.Windows.Forms.Panel();
			this.txtFixedHour = new System.Windows.Forms.MaskedTextBox();
			this.lstFixedHours = new System.Windows.Forms.ListBox();
			this.btnAddFixedHour = new System.Windows.Forms.Button();
			this.btnRemoveFixedHour = new System.Windows.Forms.Button();
			this.rbtFixedHours = new System.Windows.Forms.RadioButton();
			this.rbtEvery24hours = new System.Windows.Forms.RadioButton();
			this.grpCreateBackup = new System.Windows.Forms.GroupBox();
			this.lblCreateBackupRightNow = new System.Windows.Forms.Label();
			this.grpProgramBackups.SuspendLayout();
			this.pnlFixedHours.SuspendLayout();
			this.grpCreateBackup.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCreateBackup
			// 
			this.btnCreateBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCreateBackup.Location = new System.Drawing.Point(432, 60);
			this.btnCreateBackup.Name = "btnCreateBackup";
			this.btnCreateBackup.Size = new System.Drawing.Size(75, 23);
			this.btnCreateBackup.TabIndex = 0;
			this.btnCreateBackup.Text = "Crear";
			this.btnCreateBackup.UseVisualStyleBackColor = true;
			// 
			// txtBackupFolder
			// 
			this.txtBackupFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBackupFolder.Location = new System.Drawing.Point(200, 252);
			this.txtBackupFolder.Name = "txtBackupFolder";
			this.txtBackupFolder.Size = new System.Drawing.Size(268, 20);
			this.txtBackupFolder.TabIndex = 1;
			// 
			// txtMaxRollBackup
			// 
			this.txtMaxRollBackup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMaxRollBackup.Location = new System.Drawing.Point(132, 224);
			this.txtMaxRollBackup.Name = "txtMaxRollBackup";
			this.txtMaxRollBackup.Size = new System.Drawing.Size(28, 20);
			this.txtMaxRollBackup.TabIndex = 8;
			this.txtMaxRollBackup.TextAlign = HorizontalAlignment.Right;
			// 
			// btnSelectBackupFolder
			// 
			this.btnSelectBackupFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectBackupFolder.Location = new System.Drawing.Point(472, 252);
			this.btnSelectBackupFolder.Name = "btnSelectBackupFolder";
			this.btnSelectBackupFolder.Size = new System.Drawing.Size(32, 23);
			this.btnSelectBackupFolder.TabIndex = 2;
			this.btnSelectBackupFolder.UseVisualStyleBackColor = true;
			// 
			// lblSaveBackups
			// 
			this.lblSaveBackups.Location = new System.Drawing.Point(16, 256);
			this.lblSaveBackups.Name = "lblSaveBackups";
			this.lblSaveBackups.Size = new System.Drawing.Size(184, 20);
			this.lblSaveBackups.TabIndex = 0;
			this.lblSaveBackups.Text = "Guardar las copias de seguridad en";
			// 
			// lblSecurityBackups
			// 
			this.lblSecurityBackups.Location = new System.Drawing.Point(164, 228);
			this.lblSecurityBackups.Name = "lblSecurityBackups";
			this.lblSecurityBackups.Size = new System.Drawing.Size(152, 20);
			this.lblSecurityBackups.TabIndex = 9;
			this.lblSecurityBackups.Text = "copias de seguridad";
			// 
			// lblKeepLast
			// 
			this.lblKeepLast.Location = new System.Drawing.Point(16, 228);
			this.lblKeepLast.Name = "lblKeepLast";
			this.lblKeepLast.Size = new System.Drawing.Size(124, 20);
			this.lblKeepLast.TabIndex = 7;
			this.lblKeepLast.Text = "Mantener las últimas";
			// 
			// chkAutoCreateBackup
			// 
			this.chkAutoCreateBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkAutoCreateBackup.Location = new System.Drawing.Point(8, 24);
			this.chkAutoCreateBackup.Name = "chkAutoCreateBackup";
			this.chkAutoCreateBackup.Size = new System.Drawing.Size(344, 17);
			this.chkAutoCreateBackup.TabIndex = 4;
			this.chkAutoCreateBackup.Text = "Realizar copias de seguridad automáticamente.";
			this.chkAutoCreateBackup.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.BackColor = System.Drawing.SystemColors.Control;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(376, 409);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Aceptar";
			this.btnOk.UseVisualStyleBackColor = false;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(456, 409);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancelar";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// grpProgramBackups
			// 
			this.grpProgramBackups.Controls.Add(this.pnlFixedHours);
			this.grpProgramBackups.Controls.Add(this.rbtFixedHours);
			this.grpProgramBackups.Controls.Add(this.rbtEvery24hours);
			this.grpProgramBackups.Controls.Add(this.txtMaxRollBackup);
			this.grpProgramBackups.Controls.Add(this.txtBackupFolder);
			this.grpProgramBackups.Controls.Add(this.chkAutoCreateBackup);
			this.grpProgramBackups.Controls.Add(this.lblKeepLast);
			this.grpProgramBackups.Controls.Add(this.lblSecurityBackups);
			this.grpProgramBackups.Controls.Add(this.lblSaveBackups);
			this.grpProgramBackups.Controls.Add(this.btnSelectBackupFolder);
			this.grpProgramBackups.Location = new System.Drawing.Point(8, 8);
			this.grpProgramBackups.Name = "grpProgramBackups";
			this.grpProgramBackups.Size = new System.Drawing.Size(520, 288);
			this.grpProgramBackups.TabIndex = 0;
			this.grpProgramBackups.TabStop = false;
			this.grpProgramBackups.Text = "Programar Copias de Seguridad";
			// 
			// pnlFixedHours
			// 
			this.pnlFixedHours.Controls.Add(this.txtFixedHour);
			this.pnlFixedHours.Controls.Add(this.lstFixedHours);
			this.pnlFixedHours.Controls.Add(this.btnAddFixedHour);
			this.pnlFixedHours.Controls.Add(this.btnRemoveFixedHour);
			this.pnlFixedHours.Location = new System.Drawing.Point(128, 76);
			this.pnlFixedHours.Name = "pnlFixedHours";
			this.pnlFixedHours.Size = new System.Drawing.Size(108, 128);
			this.pnlFixedHours.TabIndex = 36;
			// 
			// txtFixedHour
			// 
			this.txtFixedHour.BorderStyle = BorderStyle.FixedSingle;
			this.txtFixedHour.Location = new System.Drawing.Point(4, 4);
			this.txtFixedHour.Mask = "00:00";
			this.txtFixedHour.Name = "txtFixedHour";
			this.txtFixedHour.Size = new System.Drawing.Size(60, 20);
			this.txtFixedHour.TabIndex = 0;
			this.txtFixedHour.TextAlign = HorizontalAlignment.Center;
			this.txtFixedHour.ValidatingType = typeof(DateTime);
			// 
			// lstFixedHours
			// 
			this.lstFixedHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstFixedHours.FormattingEnabled = true;
			this.lstFixedHours.IntegralHeight = false;
			this.lstFixedHours.Items.AddRange(new object[] {
			"09:00",
			"15:00",
			"16:00"});
			this.lstFixedHours.Location = new System.Drawing.Point(4, 32);
			this.lstFixedHours.Name = "lstFixedHours";
			this.lstFixedHours.Size = new System.Drawing.Size(60, 88);
			this.lstFixedHours.TabIndex = 2;
			// 
			// btnAddFixedHour
			// 
			this.btnAddFixedHour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddFixedHour.Location = new System.Drawing.Point(68, 4);
			this.btnAddFixedHour.Name = "btnAddFixedHour";
			this.btnAddFixedHour.Size = new System.Drawing.Size(32, 23);
			this.btnAddFixedHour.TabIndex = 1;
			this.btnAddFixedHour.UseVisualStyleBackColor = true;
			// 
			// btnRemoveFixedHour
			// 
			this.btnRemoveFixedHour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemoveFixedHour.Location = new System.Drawing.Point(68, 34);
			this.btnRemoveFixedHour.Name = "btnRemoveFixedHour";
			this.btnRemoveFixedHour.Size = new System.Drawing.Size(32, 23);
			this.btnRemoveFixedHour.TabIndex = 3;
			this.btnRemoveFixedHour.UseVisualStyleBackColor = true;
			// 
			// rbtFixedHours
			// 
			this.rbtFixedHours.AutoSize = true;
			this.rbtFixedHours.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbtFixedHours.Location = new System.Drawing.Point(36, 80);
			this.rbtFixedHours.Name = "rbtFixedHours";
			this.rbtFixedHours.Size = new System.Drawing.Size(91, 17);
			this.rbtFixedHours.TabIndex = 6;
			this.rbtFixedHours.TabStop = true;
			this.rbtFixedHours.Text = "A estas horas:";
			this.rbtFixedHours.UseVisualStyleBackColor = true;
			// 
			// rbtEvery24hours
			// 
			this.rbtEvery24hours.AutoSize = true;
			this.rbtEvery24hours.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbtEvery24hours.Location = new System.Drawing.Point(36, 52);
			this.rbtEvery24hours.Name = "rbtEvery24hours";
			this.rbtEvery24hours.Size = new System.Drawing.Size(96, 17);
			this.rbtEvery24hours.TabIndex = 5;
			this.rbtEvery24hours.TabStop = true;
			this.rbtEvery24hours.Text = "Cada 24 horas.";
			this.rbtEvery24hours.UseVisualStyleBackColor = true;
			// 
			// grpCreateBackup
			// 
			this.grpCreateBackup.Controls.Add(this.lblCreateBackupRightNow);
			this.grpCreateBackup.Controls.Add(this.btnCreateBackup);
			this.grpCreateBackup.Location = new System.Drawing.Point(8, 304);
			this.grpCreateBackup.Name = "grpCreateBackup";
			this.grpCreateBackup.Size = new System.Drawing.Size(520, 96);
			this.grpCreateBackup.TabIndex = 1;
			this.grpCreateBackup.TabStop = false;
			this.grpCreateBackup.Text = "Crear Copia de Seguridad";
			// 
			// lblCreateBackupRightNow
			// 
			this.lblCreateBackupRightNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCreateBackupRightNow.ForeColor = System.Drawing.Color.Black;
			this.lblCreateBackupRightNow.Location = new System.Drawing.Point(8, 24);
			this.lblCreateBackupRightNow.Name = "lblCreateBackupRightNow";
			this.lblCreateBackupRightNow.Size = new System.Drawing.Size(500, 32);
			this.lblCreateBackupRightNow.TabIndex = 29;
			this.lblCreateBackupRightNow.Text = "Además de las copias de seguridad programadas, puede realizar una copia de segur" +
    "idad en este momento. Para ello, pulse el botón [Crear].";
			// 
			// CreateBackupView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(537, 437);
			this.Controls.Add(this.grpCreateBackup);
			this.Controls.Add(this.grpProgramBackups);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateBackupView";
			this.ShowInTaskbar = false;
			this.ShowKeyboardButton = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Crear/Programar Copias de Seguridad";
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.grpProgramBackups, 0);
			this.Controls.SetChildIndex(this.grpCreateBackup, 0);
			this.grpProgramBackups.ResumeLayout(false);
			this.grpProgramBackups.PerformLayout();
			this.pnlFixedHours.ResumeLayout(false);
			this.pnlFixedHours.PerformLayout();
			this.grpCreateBackup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Implementation of IView<IPresenter>

		/// <summary>
		/// These explicit IView members forward to the Form members, so a presenter can set the
		/// result and show the form through the interface alone.
		/// </summary>
		DialogResult IView.DialogResult
		{
			get
			{
				return this.DialogResult;
			}
			set
			{
				this.DialogResult = value;
			}
		}

		DialogResult IView.ShowDialog(IWin32Window owner)
		{
			return this.ShowDialog(owner);
		}

		DialogResult IView.ShowDialog()
		{
			return this.ShowDialog();
		}

		#endregion
	}
}
