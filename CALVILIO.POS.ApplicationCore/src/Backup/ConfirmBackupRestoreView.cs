/*
 * Asks the user to confirm a backup restore and to choose whether the backup comes from the same
 * installation or from another one. The errorProvider constructor builds a ScreenBinder over
 * RestoreOptions that maps the two radio buttons to RestoreMode values, and it wires the Cancel
 * and Restore buttons. A caller binds the options with BindTo and attaches the presenter before
 * calling ShowDialog(string). That method localizes the texts and shows the form modally. A
 * successful Restore click writes the chosen mode into the model, passes it to the presenter and
 * closes with OK, while Cancel closes without sending anything.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.ApplicationCore;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public class ConfirmBackupRestoreView : Form, IConfirmBackupRestoreView
    {
        private IRestoreBackupPresenter presenter;
        /// <summary>
        /// Holds the RestoreOptions between BindTo and Restore: UpdateModel copies the radio
        /// selection into the model and GetModel returns it for the presenter.
        /// </summary>
        private ScreenBinder<RestoreOptions> binder;
        private readonly IErrorProvider errorProvider;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Label lblOtherLocal;
        private System.Windows.Forms.Label lblSameLocal;
        private System.Windows.Forms.RadioButton rbtSameLocal;
        private System.Windows.Forms.RadioButton rbtOtherLocal;

        /// <summary>
        /// Used by the designer. It creates no binder, so BindTo and Restore need the errorProvider
        /// constructor.
        /// </summary>
        public ConfirmBackupRestoreView()
        {
            InitializeComponent();
        }

        public ConfirmBackupRestoreView(IErrorProvider errorProvider)
            : this()
        {
            this.errorProvider = errorProvider;
            // This runs after InitializeComponent (via this()) because the bindings attach to the
            // radio buttons and buttons created there.
            ConfigureView();
        }

        private void ConfigureView()
        {
            // The binder gets the injected error provider, which is why this method runs only on
            // the errorProvider constructor path.
            binder = new ScreenBinder<RestoreOptions>(errorProvider);

            // Each radio button stands for exactly one RestoreMode value, so the checked button is
            // what decides the mode that Restore hands on.
            CALVILIO.Windows.Forms.Configuration.Configure
                .The<RestoreOptions>(binder)
                    .And.BindProperty(x => x.RestoreMode)
                        .ToRadioButtons()
                            .RadioButton(rbtSameLocal).Is(RestoreMode.FromSameInstallation)
                            .RadioButton(rbtOtherLocal).Is(RestoreMode.FromOtherInstallation);

            // Cancel only sets DialogResult, which closes the modal form without updating the
            // model or calling the presenter.
            CALVILIO.Windows.Forms.Configuration.Configure
                .TheScreen()
                    .And.On(btnCancel).Click.Do(() => DialogResult = DialogResult.Cancel)
                    .And.On(btnRestore).Click.Do(Restore)
                    .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);
        }
             
        /// <summary>
        /// This overload takes the backup path so the warning can name it, and then shows the form
        /// modally.
        /// </summary>
        public DialogResult ShowDialog(string backupFile)
        {
            // Only the file name, not the folder, appears in the warning text.
            var myBackup = System.IO.Path.GetFileName(backupFile);

            // The localized texts replace the designer texts each time the dialog is shown.
            groupBox.Text = Localize.Text(Res.Common.WARNING);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnRestore.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_RESTORE_BTN);
            // With backupFile "C:\Backups\day1.bak", the format argument is "day1.bak".
            lblWarning.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_WARNING_LBL, myBackup);
            rbtSameLocal.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_RESTORE_SAME_LOCAL_RBT);
            lblSameLocal.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_RESTORE_SAME_LOCAL_LBL);
            rbtOtherLocal.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_RBT);
            lblOtherLocal.Text = Localize.Text(Res.Cfg.CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_LBL);

            // The result is OK only after a successful Restore and Cancel after the Cancel button.
            return ((IView)this).ShowOwnedDialog();
        }

        public void BindTo(RestoreOptions options)
        {
            // Calling this before ShowDialog lets the radio buttons reflect the options when the
            // dialog opens.
            binder.BindTo(options);
        }

        private void Restore()
        {
            // If the model fails to update, the dialog stays open and the presenter gets nothing.
            // AttachPresenter must have been called before the user can click Restore.
            if (binder.UpdateModel())
            {
                // The options reach the presenter before OK closes the modal dialog.
                presenter.SetOptions(binder.GetModel());
                DialogResult = DialogResult.OK;
            }
        }

        public void AttachPresenter(IRestoreBackupPresenter presenter)
        {
            this.presenter = presenter;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmBackupRestoreView));
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnRestore = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.rbtOtherLocal = new System.Windows.Forms.RadioButton();
            this.rbtSameLocal = new System.Windows.Forms.RadioButton();
            this.lblSameLocal = new System.Windows.Forms.Label();
            this.lblOtherLocal = new System.Windows.Forms.Label();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(376, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblWarning
            // 
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.Color.Black;
            this.lblWarning.Location = new System.Drawing.Point(8, 24);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(432, 164);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "Ha elegido recuperar la copia de seguridad {0}.\r\n\r\nAntes de continuar con el proceso, asegúrese de que no se está ejecutando en ningún TPV la aplicación de venta o de administración. \r\n\r\nSi decide continuar con el proceso:\r\n\r\n - TODOS los datos de Ágora serán reemplazados por los de {0}.\r\n \r\n - El servidor de Ágora se detendrá durante unos instantes mientras completa el proceso. \r\n\r\nPara continuar, pulse el botón [Restaurar]";
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRestore.ForeColor = System.Drawing.Color.Black;
            this.btnRestore.Location = new System.Drawing.Point(185, 343);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(75, 23);
            this.btnRestore.TabIndex = 2;
            this.btnRestore.Text = "Restaurar";
            this.btnRestore.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.lblOtherLocal);
            this.groupBox.Controls.Add(this.lblSameLocal);
            this.groupBox.Controls.Add(this.rbtSameLocal);
            this.groupBox.Controls.Add(this.rbtOtherLocal);
            this.groupBox.Controls.Add(this.btnRestore);
            this.groupBox.Controls.Add(this.lblWarning);
            this.groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox.ForeColor = System.Drawing.Color.DarkRed;
            this.groupBox.Location = new System.Drawing.Point(8, 8);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(444, 376);
            this.groupBox.TabIndex = 1;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Atención";
            // 
            // rbtOtherLocal
            // 
            this.rbtOtherLocal.AutoSize = true;
            this.rbtOtherLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtOtherLocal.ForeColor = System.Drawing.Color.Black;
            this.rbtOtherLocal.Location = new System.Drawing.Point(12, 264);
            this.rbtOtherLocal.Margin = new System.Windows.Forms.Padding(2);
            this.rbtOtherLocal.Name = "rbtOtherLocal";
            this.rbtOtherLocal.Size = new System.Drawing.Size(292, 17);
            this.rbtOtherLocal.TabIndex = 3;
            this.rbtOtherLocal.TabStop = true;
            this.rbtOtherLocal.Text = "La copia de seguridad a restaurar pertenece a otro local.";
            this.rbtOtherLocal.UseVisualStyleBackColor = true;
            // 
            // rbtSameLocal
            // 
            this.rbtSameLocal.AutoSize = true;
            this.rbtSameLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtSameLocal.ForeColor = System.Drawing.Color.Black;
            this.rbtSameLocal.Location = new System.Drawing.Point(12, 198);
            this.rbtSameLocal.Margin = new System.Windows.Forms.Padding(2);
            this.rbtSameLocal.Name = "rbtSameLocal";
            this.rbtSameLocal.Size = new System.Drawing.Size(305, 17);
            this.rbtSameLocal.TabIndex = 4;
            this.rbtSameLocal.TabStop = true;
            this.rbtSameLocal.Text = "La copia de seguridad a restaurar pertenece al mismo local.";
            this.rbtSameLocal.UseVisualStyleBackColor = true;
            // 
            // lblSameLocal
            // 
            this.lblSameLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSameLocal.ForeColor = System.Drawing.Color.Black;
            this.lblSameLocal.Location = new System.Drawing.Point(28, 224);
            this.lblSameLocal.Name = "lblSameLocal";
            this.lblSameLocal.Size = new System.Drawing.Size(408, 32);
            this.lblSameLocal.TabIndex = 5;
            this.lblSameLocal.Text = "Esta opción no modifica la base de datos restaurada, dejándo la base de datos tal" +
                " y como se ha relizado en la copia de seguridad.";
            // 
            // lblOtherLocal
            // 
            this.lblOtherLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOtherLocal.ForeColor = System.Drawing.Color.Black;
            this.lblOtherLocal.Location = new System.Drawing.Point(28, 292);
            this.lblOtherLocal.Name = "lblOtherLocal";
            this.lblOtherLocal.Size = new System.Drawing.Size(412, 44);
            this.lblOtherLocal.TabIndex = 6;
            this.lblOtherLocal.Text = "Esta opción modifica la base de datos restaurada, eliminando los datos de ventas," +
                " compras y clientes. Además regenera los índices e Ids de los locales y cartas d" +
                "igitales.";
            // 
            // ConfirmBackupRestoreView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 421);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmBackupRestoreView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ágora - Recuperar Copia de Seguridad";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
