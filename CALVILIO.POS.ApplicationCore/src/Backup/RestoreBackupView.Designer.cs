namespace CALVILIO.POS.ApplicationCore.Backup
{
    partial class RestoreBackupView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRestoreManualBackup = new System.Windows.Forms.Button();
            this.grpOtherBackups = new System.Windows.Forms.GroupBox();
            this.lblRecoverBackup = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRestoreAutomaticBackup = new System.Windows.Forms.Button();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblSizeLabel = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblDateLabel = new System.Windows.Forms.Label();
            this.lstBackups = new System.Windows.Forms.ListBox();
            this.lblBackupFolder = new System.Windows.Forms.Label();
            this.lblBackupsAvailables = new System.Windows.Forms.Label();
            this.fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.grpAutomaticBackups = new System.Windows.Forms.GroupBox();
            this.grpOtherBackups.SuspendLayout();
            this.grpAutomaticBackups.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(344, 332);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Cerrar";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnRestoreManualBackup
            // 
            this.btnRestoreManualBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreManualBackup.Location = new System.Drawing.Point(324, 68);
            this.btnRestoreManualBackup.Name = "btnRestoreManualBackup";
            this.btnRestoreManualBackup.Size = new System.Drawing.Size(75, 23);
            this.btnRestoreManualBackup.TabIndex = 16;
            this.btnRestoreManualBackup.Text = "Buscar";
            this.btnRestoreManualBackup.UseVisualStyleBackColor = true;
            // 
            // grpOtherBackups
            // 
            this.grpOtherBackups.Controls.Add(this.lblRecoverBackup);
            this.grpOtherBackups.Controls.Add(this.btnRestoreManualBackup);
            this.grpOtherBackups.Location = new System.Drawing.Point(8, 220);
            this.grpOtherBackups.Name = "grpOtherBackups";
            this.grpOtherBackups.Size = new System.Drawing.Size(412, 104);
            this.grpOtherBackups.TabIndex = 20;
            this.grpOtherBackups.TabStop = false;
            this.grpOtherBackups.Text = "Otras Copias de Seguridad";
            // 
            // lblRecoverBackup
            // 
            this.lblRecoverBackup.Location = new System.Drawing.Point(12, 24);
            this.lblRecoverBackup.Name = "lblRecoverBackup";
            this.lblRecoverBackup.Size = new System.Drawing.Size(388, 36);
            this.lblRecoverBackup.TabIndex = 18;
            this.lblRecoverBackup.Text = "Si desea recuperar una copia de seguridad que no aparece en la lista, pulse el botón [Buscar] y se iniciará el proceso de recuperación.";
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(268, 64);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(132, 23);
            this.lblFileName.TabIndex = 18;
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(188, 64);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(68, 23);
            this.lblFile.TabIndex = 17;
            this.lblFile.Text = "Fichero:";
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Location = new System.Drawing.Point(188, 168);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Eliminar";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnRestoreAutomaticBackup
            // 
            this.btnRestoreAutomaticBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreAutomaticBackup.Location = new System.Drawing.Point(188, 140);
            this.btnRestoreAutomaticBackup.Name = "btnRestoreAutomaticBackup";
            this.btnRestoreAutomaticBackup.Size = new System.Drawing.Size(75, 23);
            this.btnRestoreAutomaticBackup.TabIndex = 0;
            this.btnRestoreAutomaticBackup.Text = "Restaurar";
            this.btnRestoreAutomaticBackup.UseVisualStyleBackColor = true;
            // 
            // lblSize
            // 
            this.lblSize.Location = new System.Drawing.Point(268, 112);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(132, 23);
            this.lblSize.TabIndex = 16;
            // 
            // lblSizeLabel
            // 
            this.lblSizeLabel.Location = new System.Drawing.Point(188, 112);
            this.lblSizeLabel.Name = "lblSizeLabel";
            this.lblSizeLabel.Size = new System.Drawing.Size(80, 23);
            this.lblSizeLabel.TabIndex = 15;
            this.lblSizeLabel.Text = "Tamaño (MB):";
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(268, 88);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(132, 23);
            this.lblDate.TabIndex = 14;
            // 
            // lblDateLabel
            // 
            this.lblDateLabel.Location = new System.Drawing.Point(188, 88);
            this.lblDateLabel.Name = "lblDateLabel";
            this.lblDateLabel.Size = new System.Drawing.Size(68, 23);
            this.lblDateLabel.TabIndex = 13;
            this.lblDateLabel.Text = "Fecha:";
            // 
            // lstBackups
            // 
            this.lstBackups.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstBackups.FormattingEnabled = true;
            this.lstBackups.Location = new System.Drawing.Point(12, 60);
            this.lstBackups.Name = "lstBackups";
            this.lstBackups.Size = new System.Drawing.Size(172, 132);
            this.lstBackups.TabIndex = 17;
            // 
            // lblBackupFolder
            // 
            this.lblBackupFolder.AutoEllipsis = true;
            this.lblBackupFolder.Location = new System.Drawing.Point(135, 32);
            this.lblBackupFolder.Name = "lblBackupFolder";
            this.lblBackupFolder.Size = new System.Drawing.Size(265, 20);
            this.lblBackupFolder.TabIndex = 19;
            // 
            // lblBackupsAvailables
            // 
            this.lblBackupsAvailables.Location = new System.Drawing.Point(11, 32);
            this.lblBackupsAvailables.Name = "lblBackupsAvailables";
            this.lblBackupsAvailables.Size = new System.Drawing.Size(121, 20);
            this.lblBackupsAvailables.TabIndex = 18;
            this.lblBackupsAvailables.Text = "Copias disponibles en";
            // 
            // grpAutomaticBackups
            // 
            this.grpAutomaticBackups.Controls.Add(this.lblFileName);
            this.grpAutomaticBackups.Controls.Add(this.lstBackups);
            this.grpAutomaticBackups.Controls.Add(this.lblFile);
            this.grpAutomaticBackups.Controls.Add(this.lblBackupsAvailables);
            this.grpAutomaticBackups.Controls.Add(this.btnDelete);
            this.grpAutomaticBackups.Controls.Add(this.btnRestoreAutomaticBackup);
            this.grpAutomaticBackups.Controls.Add(this.lblBackupFolder);
            this.grpAutomaticBackups.Controls.Add(this.lblSize);
            this.grpAutomaticBackups.Controls.Add(this.lblDateLabel);
            this.grpAutomaticBackups.Controls.Add(this.lblSizeLabel);
            this.grpAutomaticBackups.Controls.Add(this.lblDate);
            this.grpAutomaticBackups.Location = new System.Drawing.Point(8, 8);
            this.grpAutomaticBackups.Name = "grpAutomaticBackups";
            this.grpAutomaticBackups.Size = new System.Drawing.Size(412, 204);
            this.grpAutomaticBackups.TabIndex = 21;
            this.grpAutomaticBackups.TabStop = false;
            this.grpAutomaticBackups.Text = "Copias de Seguridad Programadas";
            // 
            // RestoreBackupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 363);
            this.Controls.Add(this.grpAutomaticBackups);
            this.Controls.Add(this.grpOtherBackups);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestoreBackupView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recuperar Copia de Seguridad";
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.grpOtherBackups, 0);
            this.Controls.SetChildIndex(this.grpAutomaticBackups, 0);
            this.grpOtherBackups.ResumeLayout(false);
            this.grpAutomaticBackups.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRestoreManualBackup;
        private System.Windows.Forms.GroupBox grpOtherBackups;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRestoreAutomaticBackup;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblSizeLabel;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblDateLabel;
        private System.Windows.Forms.ListBox lstBackups;
        private System.Windows.Forms.Label lblBackupFolder;
        private System.Windows.Forms.Label lblBackupsAvailables;
        private System.Windows.Forms.OpenFileDialog fileDialog;
        private System.Windows.Forms.Label lblRecoverBackup;
        private System.Windows.Forms.GroupBox grpAutomaticBackups;
    }
}
