using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.POS.PosConfiguration.Properties;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    partial class CompatibilityOptionsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkFixTouchEvents;
        private System.Windows.Forms.CheckBox chkDisableHardwareAcceleration;
        private System.Windows.Forms.GroupBox grpRegionalConfiguration;
        private System.Windows.Forms.CheckBox chkOverrideSystemConfiguration;
        private System.Windows.Forms.TextBox txtISOCode;
        private System.Windows.Forms.Label lblISOCode;

        public CompatibilityOptionsView()
        {
            this.InitializeComponent();
            this.ConfigureView();
        }

        private void ConfigureView()
        {
            Configure.TheScreen().And
                .The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon).And
                .On(this).Load.Do(() => this.LocalizeView()).And
                .On(this.btnSave).Click.Do(() => this.Save()).And
                .On(this.btnCancel).Click.Do(() => this.Cancel()).And
                .On(this).KeyPress((char)27).Do(() => this.Cancel()).And
                .On(this).KeyPress((char)13).Do(() => this.Save());
        }

        private void LocalizeView()
        {
            this.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS);

            this.grpOptions.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_GRP);
            this.chkDisableHardwareAcceleration.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_DISABLE_HARDWARE_ACCELERATION_CHK);
            this.chkFixTouchEvents.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_FIX_TOUCH_EVENTS_CHK);

            this.btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            this.btnSave.Text = Localize.Text(Res.Common.OK_BTN);

            this.grpRegionalConfiguration.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_GRP);
            this.chkOverrideSystemConfiguration.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_OVERRIDE_SYSTEM_CONFIGURATION_CHK);
            this.lblISOCode.Text = Localize.Text(Res.Cfg.COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_ISO_CODE_COFIGURATION_LBL);
        }

        # region IView<ICompatibilityOptionsPresenter> Members
        private ICompatibilityOptionsPresenter presenter;

        public void AttachPresenter(ICompatibilityOptionsPresenter presenter)
        {
            this.presenter = presenter;
        }

        public void BindTo(CompatibilityOptionsContext context)
        {
            chkDisableHardwareAcceleration.Checked = context.DisableHardwareAcceleration;
            chkFixTouchEvents.Checked = context.FixTouchEvents;

            chkOverrideSystemConfiguration.Checked = context.OverrideRegionslSystemConfiguration;
            txtISOCode.Text = context.RegionalISOCode;
        }

        # endregion

        #region Private Methods

        public void Save()
        {
            presenter.Save(new CompatibilityOptionsContext(chkDisableHardwareAcceleration.Checked, chkFixTouchEvents.Checked, chkOverrideSystemConfiguration.Checked, txtISOCode.Text));
        }
        private void Cancel()
        {
            presenter.Cancel();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkFixTouchEvents = new System.Windows.Forms.CheckBox();
            this.chkDisableHardwareAcceleration = new System.Windows.Forms.CheckBox();
            this.grpRegionalConfiguration = new System.Windows.Forms.GroupBox();
            this.txtISOCode = new System.Windows.Forms.TextBox();
            this.lblISOCode = new System.Windows.Forms.Label();
            this.chkOverrideSystemConfiguration = new System.Windows.Forms.CheckBox();
            this.grpOptions.SuspendLayout();
            this.grpRegionalConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(296, 214);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(216, 214);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Aceptar";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // grpOptions
            // 
            this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOptions.Controls.Add(this.chkFixTouchEvents);
            this.grpOptions.Controls.Add(this.chkDisableHardwareAcceleration);
            this.grpOptions.Location = new System.Drawing.Point(8, 4);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(364, 93);
            this.grpOptions.TabIndex = 8;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Opciones de compatibilidad";
            // 
            // chkFixTouchEvents
            // 
            this.chkFixTouchEvents.AutoSize = true;
            this.chkFixTouchEvents.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkFixTouchEvents.Location = new System.Drawing.Point(16, 60);
            this.chkFixTouchEvents.Name = "chkFixTouchEvents";
            this.chkFixTouchEvents.Size = new System.Drawing.Size(239, 17);
            this.chkFixTouchEvents.TabIndex = 1;
            this.chkFixTouchEvents.Text = "Deshabilitar eventos nativos de pantalla táctil.";
            this.chkFixTouchEvents.UseVisualStyleBackColor = true;
            // 
            // chkDisableHardwareAcceleration
            // 
            this.chkDisableHardwareAcceleration.AutoSize = true;
            this.chkDisableHardwareAcceleration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkDisableHardwareAcceleration.Location = new System.Drawing.Point(16, 32);
            this.chkDisableHardwareAcceleration.Name = "chkDisableHardwareAcceleration";
            this.chkDisableHardwareAcceleration.Size = new System.Drawing.Size(239, 17);
            this.chkDisableHardwareAcceleration.TabIndex = 0;
            this.chkDisableHardwareAcceleration.Text = "Deshabilitar aceleración gráfica por hardware.";
            this.chkDisableHardwareAcceleration.UseVisualStyleBackColor = true;
            // 
            // grpRegionalConfiguration
            // 
            this.grpRegionalConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRegionalConfiguration.Controls.Add(this.txtISOCode);
            this.grpRegionalConfiguration.Controls.Add(this.lblISOCode);
            this.grpRegionalConfiguration.Controls.Add(this.chkOverrideSystemConfiguration);
            this.grpRegionalConfiguration.Location = new System.Drawing.Point(8, 108);
            this.grpRegionalConfiguration.Name = "grpRegionalConfiguration";
            this.grpRegionalConfiguration.Size = new System.Drawing.Size(364, 96);
            this.grpRegionalConfiguration.TabIndex = 9;
            this.grpRegionalConfiguration.TabStop = false;
            this.grpRegionalConfiguration.Text = "Configuración Regional";
            // 
            // txtISOCode
            // 
            this.txtISOCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtISOCode.Location = new System.Drawing.Point(84, 60);
            this.txtISOCode.Name = "txtISOCode";
            this.txtISOCode.Size = new System.Drawing.Size(272, 20);
            this.txtISOCode.TabIndex = 2;
            // 
            // lblISOCode
            // 
            this.lblISOCode.AutoSize = true;
            this.lblISOCode.Location = new System.Drawing.Point(16, 64);
            this.lblISOCode.Name = "lblISOCode";
            this.lblISOCode.Size = new System.Drawing.Size(64, 13);
            this.lblISOCode.TabIndex = 1;
            this.lblISOCode.Text = "Código ISO:";
            // 
            // chkOverrideSystemConfiguration
            // 
            this.chkOverrideSystemConfiguration.AutoSize = true;
            this.chkOverrideSystemConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkOverrideSystemConfiguration.Location = new System.Drawing.Point(16, 32);
            this.chkOverrideSystemConfiguration.Name = "chkOverrideSystemConfiguration";
            this.chkOverrideSystemConfiguration.Size = new System.Drawing.Size(249, 17);
            this.chkOverrideSystemConfiguration.TabIndex = 0;
            this.chkOverrideSystemConfiguration.Text = "Sobreescribir configuración regional del sistema.";
            this.chkOverrideSystemConfiguration.UseVisualStyleBackColor = true;
            // 
            // CompatibilityOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 243);
            this.Controls.Add(this.grpRegionalConfiguration);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Resources.Agora;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompatibilityOptionsView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ágora - Opciones de compatibilidad";
            this.TopMost = true;
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpRegionalConfiguration.ResumeLayout(false);
            this.grpRegionalConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
