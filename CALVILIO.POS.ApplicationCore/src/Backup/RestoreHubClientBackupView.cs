/*
 * Shows a modal dialog that asks the user to type back a random six-digit code before a backup
 * restore goes on, and reports whether they did. The constructor builds the controls and then
 * wires the form's events. On each Load the texts are localized and a new code is shown. Restore
 * compares the typed text with the shown code and closes with OK only on a match, while Cancel and
 * Escape close with Cancel. ConfirmRestore turns that result into a bool.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.UI.SkinnableControls;
using Button = System.Windows.Forms.Button;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.ApplicationCore.UI.Controls;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    /// <summary>
    /// Confirmation dialog for restoring a backup on a branch linked to a head office: the user
    /// must type back a random code before the restore may go on.
    /// </summary>
    public class RestoreHubClientBackupView : AdminBaseForm, IRestoreHubClientBackupView
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private Button btnRestore;
        private Button btnCancel;
        private GroupBox grpRestore;
        /// <summary>
        /// Holds the code the user must type; Restore compares txtNumber's trimmed text with this
        /// label's text.
        /// </summary>
        private Label lblNumber;
        private TextBox txtNumber;
        private Label lblInfo;
        private Label lblNumberLabel;

        #endregion

        /// <summary>
        /// Used only to warn when the typed code does not match; the dialog stays open so the user
        /// can try again.
        /// </summary>
        readonly IMessageBoxProvider messageBox;

        public RestoreHubClientBackupView(IMessageBoxProvider messageBox)
        {
            this.messageBox = messageBox;
            
            // Must run before ConfigureView, which subscribes to btnCancel, btnRestore and the
            // form's events and needs those controls to exist.
            InitializeComponent();
            ConfigureView();
        }

        /// <summary>
        /// Runs on every Load and swaps the designer's fixed texts for the current language's
        /// resources.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.RESTORE_HUBCLIENT_BACKUP);
            grpRestore.Text = Localize.Text(Res.Cfg.RESTORE_HUBCLIENT_BACKUP_GRP);
            lblInfo.Text = Localize.Text(Res.Cfg.RESTORE_HUBCLIENT_BACKUP_INFO_LBL);
            lblNumberLabel.Text = Localize.Text(Res.Cfg.RESTORE_HUBCLIENT_BACKUP_NUMBER_LBL);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnRestore.Text = Localize.Text(Res.Cfg.RESTORE_HUBCLIENT_BACKUP_RESTORE_BTN);
        }

        public bool ConfirmRestore()
        {
            // True only when the typed code matched; Cancel, Escape or closing the window all give
            // false.
            return this.ShowOwnedDialog() == DialogResult.OK;
        }
        
        private void ConfigureView()
        {
            // Both Load handlers run each time the form loads, so the designer's placeholder code
            // and Spanish texts are always replaced before the user sees them.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(this).Load.Do(GenerateRandomNumber)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnRestore).Click.Do(Restore)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);
        }

        private void Restore()
        {
            // Only surrounding spaces are forgiven; any other mismatch, including an empty box,
            // keeps the dialog open and shows a warning instead of closing.
            if (txtNumber.Text.Trim() == lblNumber.Text)
            {
                // Setting DialogResult closes the modal dialog, which makes ConfirmRestore return
                // true.
                DialogResult = DialogResult.OK;
            }
            else
            {
                messageBox.Show(Localize.Text(Res.Msg.MSG_INVALID_RESTORE_CODE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Shared by the Cancel button and the Escape key; assigning DialogResult closes the modal
        /// dialog.
        /// </summary>
        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
        }

        private void GenerateRandomNumber()
        {
            // Random.Next excludes its upper bound, so the code is a six-digit value from 100000
            // to 999998. A fresh Random per load means each opening of the dialog asks for a
            // different code.
            lblNumber.Text = new Random().Next(100000, 999999).ToString();
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit Dispose, then lets the
        /// base form release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// btnRestore is placed inside grpRestore, while btnCancel sits on the form itself,
        /// anchored to the bottom-right corner.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreHubClientBackupView));
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpRestore = new System.Windows.Forms.GroupBox();
            this.lblNumberLabel = new System.Windows.Forms.Label();
            this.lblNumber = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpRestore.SuspendLayout();
            this.SuspendLayout();
            //
            // btnRestore
            //
            this.btnRestore.BackColor = System.Drawing.SystemColors.Control;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Location = new System.Drawing.Point(168, 208);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(176, 23);
            this.btnRestore.TabIndex = 31;
            this.btnRestore.Text = "Recuperar Copia de Seguridad";
            this.btnRestore.UseVisualStyleBackColor = false;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(456, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            //
            // grpRestore
            //
            this.grpRestore.Controls.Add(this.lblNumberLabel);
            this.grpRestore.Controls.Add(this.lblNumber);
            this.grpRestore.Controls.Add(this.txtNumber);
            this.grpRestore.Controls.Add(this.lblInfo);
            this.grpRestore.Controls.Add(this.btnRestore);
            this.grpRestore.Location = new System.Drawing.Point(8, 8);
            this.grpRestore.Name = "grpRestore";
            this.grpRestore.Size = new System.Drawing.Size(520, 252);
            this.grpRestore.TabIndex = 32;
            this.grpRestore.TabStop = false;
            this.grpRestore.Text = "Recuperar Copia de Seguridad";
            //
            // lblNumberLabel
            //
            this.lblNumberLabel.Location = new System.Drawing.Point(60, 164);
            this.lblNumberLabel.Name = "lblNumberLabel";
            this.lblNumberLabel.Size = new System.Drawing.Size(144, 28);
            this.lblNumberLabel.TabIndex = 34;
            this.lblNumberLabel.Text = "Código de Recuperación:";
            this.lblNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblNumber
            //
            this.lblNumber.AutoSize = true;
            this.lblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber.Location = new System.Drawing.Point(212, 164);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(90, 25);
            this.lblNumber.TabIndex = 33;
            this.lblNumber.Text = "569811";
            //
            // txtNumber
            //
            this.txtNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNumber.Location = new System.Drawing.Point(312, 160);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(100, 31);
            this.txtNumber.TabIndex = 32;
            //
            // lblInfo
            //
            this.lblInfo.Location = new System.Drawing.Point(16, 28);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(492, 124);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Recuperar una copia de seguridad en un cliente de centralización puede provocar p" +
    "érdida y/o duplicidad de facturas.\r\n\r\nEs recomendable volver a conectar el local" +
    " con la central para descargar datos maestros en lugar de recuperar una copia d" +
    "e seguridad.\r\n\r\nSi aun así desea recuperar la copia de seguridad, introduzca el" +
    " código de recuperación y pulse [Recuperar Copia de Seguridad].\r\n";
            //
            // RestoreHubClientBackupView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(537, 296);
            this.Controls.Add(this.grpRestore);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestoreHubClientBackupView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recuperar Copia de Seguridad";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.grpRestore, 0);
            this.grpRestore.ResumeLayout(false);
            this.grpRestore.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
