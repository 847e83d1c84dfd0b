namespace CALVILIO.POS.Wizard.UI.Pages.Emailing
{
    partial class ActivateEmailingPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateEmailingPage));
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkEnableEmailingModule = new System.Windows.Forms.CheckBox();
            this.pnlMailingConfiguration = new System.Windows.Forms.Panel();
            this.chkEnableSsl = new System.Windows.Forms.CheckBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.txtSmtpPassword = new System.Windows.Forms.TextBox();
            this.txtSmtpUser = new System.Windows.Forms.TextBox();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.lblConfigureInfo = new System.Windows.Forms.Label();
            this.txtSmtp = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblSmtp = new System.Windows.Forms.Label();
            this.pnlMailingConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(444, 48);
            this.lblInfo.TabIndex = 23;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // chkEnableEmailingModule
            // 
            this.chkEnableEmailingModule.AutoSize = true;
            this.chkEnableEmailingModule.Location = new System.Drawing.Point(52, 132);
            this.chkEnableEmailingModule.Name = "chkEnableEmailingModule";
            this.chkEnableEmailingModule.Size = new System.Drawing.Size(157, 17);
            this.chkEnableEmailingModule.TabIndex = 0;
            this.chkEnableEmailingModule.Text = "Activar envío de e-mailings.";
            this.chkEnableEmailingModule.UseVisualStyleBackColor = true;
            // 
            // pnlMailingConfiguration
            // 
            this.pnlMailingConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMailingConfiguration.Controls.Add(this.chkEnableSsl);
            this.pnlMailingConfiguration.Controls.Add(this.btnTest);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpPassword);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpUser);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpPort);
            this.pnlMailingConfiguration.Controls.Add(this.lblConfigureInfo);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtp);
            this.pnlMailingConfiguration.Controls.Add(this.lblPort);
            this.pnlMailingConfiguration.Controls.Add(this.txtEmail);
            this.pnlMailingConfiguration.Controls.Add(this.lblAddress);
            this.pnlMailingConfiguration.Controls.Add(this.lblPassword);
            this.pnlMailingConfiguration.Controls.Add(this.lblUser);
            this.pnlMailingConfiguration.Controls.Add(this.lblSmtp);
            this.pnlMailingConfiguration.Location = new System.Drawing.Point(60, 152);
            this.pnlMailingConfiguration.Name = "pnlMailingConfiguration";
            this.pnlMailingConfiguration.Size = new System.Drawing.Size(396, 156);
            this.pnlMailingConfiguration.TabIndex = 1;
            // 
            // chkEnableSsl
            // 
            this.chkEnableSsl.AutoSize = true;
            this.chkEnableSsl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEnableSsl.Location = new System.Drawing.Point(100, 104);
            this.chkEnableSsl.Name = "chkEnableSsl";
            this.chkEnableSsl.Size = new System.Drawing.Size(139, 18);
            this.chkEnableSsl.TabIndex = 56;
            this.chkEnableSsl.Text = "Habilitar conexión SSL";
            this.chkEnableSsl.UseVisualStyleBackColor = true;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(100, 128);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(132, 23);
            this.btnTest.TabIndex = 7;
            this.btnTest.Text = "Probar Configuración";
            this.btnTest.UseVisualStyleBackColor = true;
            // 
            // txtSmtpPassword
            // 
            this.txtSmtpPassword.Location = new System.Drawing.Point(252, 76);
            this.txtSmtpPassword.Name = "txtSmtpPassword";
            this.txtSmtpPassword.PasswordChar = '*';
            this.txtSmtpPassword.Size = new System.Drawing.Size(76, 20);
            this.txtSmtpPassword.TabIndex = 6;
            // 
            // txtSmtpUser
            // 
            this.txtSmtpUser.Location = new System.Drawing.Point(100, 76);
            this.txtSmtpUser.Name = "txtSmtpUser";
            this.txtSmtpUser.Size = new System.Drawing.Size(76, 20);
            this.txtSmtpUser.TabIndex = 5;
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Location = new System.Drawing.Point(280, 52);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(48, 20);
            this.txtSmtpPort.TabIndex = 4;
            // 
            // lblConfigureInfo
            // 
            this.lblConfigureInfo.AutoSize = true;
            this.lblConfigureInfo.Location = new System.Drawing.Point(8, 8);
            this.lblConfigureInfo.Name = "lblConfigureInfo";
            this.lblConfigureInfo.Size = new System.Drawing.Size(328, 13);
            this.lblConfigureInfo.TabIndex = 1;
            this.lblConfigureInfo.Text = "Configure la cuenta de correo desde la que se envirán los emailings.";
            // 
            // txtSmtp
            // 
            this.txtSmtp.Location = new System.Drawing.Point(100, 52);
            this.txtSmtp.Name = "txtSmtp";
            this.txtSmtp.Size = new System.Drawing.Size(104, 20);
            this.txtSmtp.TabIndex = 3;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(208, 56);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(65, 13);
            this.lblPort.TabIndex = 54;
            this.lblPort.Text = "Puerto:";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(100, 28);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(228, 20);
            this.txtEmail.TabIndex = 2;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(8, 32);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(84, 13);
            this.lblAddress.TabIndex = 52;
            this.lblAddress.Text = "Dirección:";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(180, 80);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(65, 13);
            this.lblPassword.TabIndex = 50;
            this.lblPassword.Text = "Clave:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(8, 80);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(84, 13);
            this.lblUser.TabIndex = 49;
            this.lblUser.Text = "Usuario:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSmtp
            // 
            this.lblSmtp.Location = new System.Drawing.Point(8, 56);
            this.lblSmtp.Name = "lblSmtp";
            this.lblSmtp.Size = new System.Drawing.Size(84, 13);
            this.lblSmtp.TabIndex = 48;
            this.lblSmtp.Text = "Servidor SMTP:";
            this.lblSmtp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ActivateEmailingPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Activar envío de e-mailings";
            this.Controls.Add(this.pnlMailingConfiguration);
            this.Controls.Add(this.chkEnableEmailingModule);
            this.Controls.Add(this.lblInfo);
            this.Name = "ActivateEmailingPage";
            this.Preface = "Indique si va a realizar envío de e-mailings desde Ágora";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.chkEnableEmailingModule, 0);
            this.Controls.SetChildIndex(this.pnlMailingConfiguration, 0);
            this.pnlMailingConfiguration.ResumeLayout(false);
            this.pnlMailingConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkEnableEmailingModule;
        private System.Windows.Forms.Panel pnlMailingConfiguration;
        private System.Windows.Forms.TextBox txtSmtpPassword;
        private System.Windows.Forms.TextBox txtSmtpUser;
        private System.Windows.Forms.TextBox txtSmtpPort;
        private System.Windows.Forms.TextBox txtSmtp;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Label lblConfigureInfo;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblSmtp;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.CheckBox chkEnableSsl;
    }
}
