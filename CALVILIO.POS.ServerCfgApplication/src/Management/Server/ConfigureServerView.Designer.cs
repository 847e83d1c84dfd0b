namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
    partial class ConfigureServerView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.grpDatabase = new System.Windows.Forms.GroupBox();
            this.cmbServer = new System.Windows.Forms.ComboBox();
            this.rbtSqlServerSecurity = new System.Windows.Forms.RadioButton();
            this.lblAuthenticationMode = new System.Windows.Forms.Label();
            this.rbtIntegratedSecurity = new System.Windows.Forms.RadioButton();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.lblDbInfo = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this.lblDbName = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblDbServer = new System.Windows.Forms.Label();
            this.grpLanguage = new System.Windows.Forms.GroupBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblLanguageInfo = new System.Windows.Forms.Label();
            this.grpAdmin = new System.Windows.Forms.GroupBox();
            this.chkEnableHubHttpServerSSL = new System.Windows.Forms.CheckBox();
            this.txtHttpHubPort = new System.Windows.Forms.TextBox();
            this.lblHubPort = new System.Windows.Forms.Label();
            this.lblHubInfo = new System.Windows.Forms.Label();
            this.grpPos = new System.Windows.Forms.GroupBox();
            this.chkEnablePosSSL = new System.Windows.Forms.CheckBox();
            this.txtPosPort = new System.Windows.Forms.TextBox();
            this.lblPosPort = new System.Windows.Forms.Label();
            this.lblPosInfo = new System.Windows.Forms.Label();
            this.grpDatabase.SuspendLayout();
            this.grpLanguage.SuspendLayout();
            this.grpAdmin.SuspendLayout();
            this.grpPos.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(444, 609);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccept.Location = new System.Drawing.Point(351, 609);
            this.btnAccept.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(88, 27);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Aceptar";
            this.btnAccept.UseVisualStyleBackColor = true;
            // 
            // grpDatabase
            // 
            this.grpDatabase.Controls.Add(this.cmbServer);
            this.grpDatabase.Controls.Add(this.rbtSqlServerSecurity);
            this.grpDatabase.Controls.Add(this.lblAuthenticationMode);
            this.grpDatabase.Controls.Add(this.rbtIntegratedSecurity);
            this.grpDatabase.Controls.Add(this.btnCheckConnection);
            this.grpDatabase.Controls.Add(this.btnCreate);
            this.grpDatabase.Controls.Add(this.lblDbInfo);
            this.grpDatabase.Controls.Add(this.txtPassword);
            this.grpDatabase.Controls.Add(this.txtDBName);
            this.grpDatabase.Controls.Add(this.lblDbName);
            this.grpDatabase.Controls.Add(this.txtUser);
            this.grpDatabase.Controls.Add(this.lblPassword);
            this.grpDatabase.Controls.Add(this.lblUser);
            this.grpDatabase.Controls.Add(this.lblDbServer);
            this.grpDatabase.Location = new System.Drawing.Point(9, 331);
            this.grpDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpDatabase.Name = "grpDatabase";
            this.grpDatabase.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpDatabase.Size = new System.Drawing.Size(523, 272);
            this.grpDatabase.TabIndex = 0;
            this.grpDatabase.TabStop = false;
            this.grpDatabase.Text = "Base de datos";
            // 
            // cmbServer
            // 
            this.cmbServer.FormattingEnabled = true;
            this.cmbServer.Location = new System.Drawing.Point(89, 23);
            this.cmbServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmbServer.Name = "cmbServer";
            this.cmbServer.Size = new System.Drawing.Size(167, 23);
            this.cmbServer.TabIndex = 41;
            // 
            // rbtSqlServerSecurity
            // 
            this.rbtSqlServerSecurity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtSqlServerSecurity.Location = new System.Drawing.Point(79, 111);
            this.rbtSqlServerSecurity.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rbtSqlServerSecurity.Name = "rbtSqlServerSecurity";
            this.rbtSqlServerSecurity.Size = new System.Drawing.Size(406, 20);
            this.rbtSqlServerSecurity.TabIndex = 40;
            this.rbtSqlServerSecurity.TabStop = true;
            this.rbtSqlServerSecurity.Text = "Utilizar autenticación de SQL Server.";
            this.rbtSqlServerSecurity.UseVisualStyleBackColor = true;
            // 
            // lblAuthenticationMode
            // 
            this.lblAuthenticationMode.Location = new System.Drawing.Point(28, 60);
            this.lblAuthenticationMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAuthenticationMode.Name = "lblAuthenticationMode";
            this.lblAuthenticationMode.Size = new System.Drawing.Size(331, 15);
            this.lblAuthenticationMode.TabIndex = 39;
            this.lblAuthenticationMode.Text = "Modo de autenticación:";
            // 
            // rbtIntegratedSecurity
            // 
            this.rbtIntegratedSecurity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtIntegratedSecurity.Location = new System.Drawing.Point(79, 83);
            this.rbtIntegratedSecurity.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rbtIntegratedSecurity.Name = "rbtIntegratedSecurity";
            this.rbtIntegratedSecurity.Size = new System.Drawing.Size(406, 20);
            this.rbtIntegratedSecurity.TabIndex = 38;
            this.rbtIntegratedSecurity.TabStop = true;
            this.rbtIntegratedSecurity.Text = "Utilizar autenticación de Windows.";
            this.rbtIntegratedSecurity.UseVisualStyleBackColor = true;
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheckConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCheckConnection.Location = new System.Drawing.Point(271, 233);
            this.btnCheckConnection.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Size = new System.Drawing.Size(196, 27);
            this.btnCheckConnection.TabIndex = 5;
            this.btnCheckConnection.Text = "Comprobar conexión";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreate.Location = new System.Drawing.Point(47, 233);
            this.btnCreate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(196, 27);
            this.btnCreate.TabIndex = 4;
            this.btnCreate.Text = "Crear base de datos";
            this.btnCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreate.UseVisualStyleBackColor = true;
            // 
            // lblDbInfo
            // 
            this.lblDbInfo.Location = new System.Drawing.Point(19, 182);
            this.lblDbInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDbInfo.Name = "lblDbInfo";
            this.lblDbInfo.Size = new System.Drawing.Size(490, 42);
            this.lblDbInfo.TabIndex = 37;
            this.lblDbInfo.Text = "Si desea crear la base de datos, pulse en [Crear]. Para comprobar los parámetros de conexión pulse en [Comprobar conexión].";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.Location = new System.Drawing.Point(373, 138);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(130, 23);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.Text = "clave_larga_dificil";
            // 
            // txtDBName
            // 
            this.txtDBName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDBName.Location = new System.Drawing.Point(373, 23);
            this.txtDBName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Size = new System.Drawing.Size(130, 23);
            this.txtDBName.TabIndex = 1;
            // 
            // lblDbName
            // 
            this.lblDbName.Location = new System.Drawing.Point(261, 28);
            this.lblDbName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDbName.Name = "lblDbName";
            this.lblDbName.Size = new System.Drawing.Size(107, 15);
            this.lblDbName.TabIndex = 33;
            this.lblDbName.Text = "Base de datos:";
            this.lblDbName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtUser
            // 
            this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUser.Location = new System.Drawing.Point(159, 138);
            this.txtUser.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(112, 23);
            this.txtUser.TabIndex = 2;
            this.txtUser.Text = "user_largo_nombre";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(271, 143);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(98, 15);
            this.lblPassword.TabIndex = 29;
            this.lblPassword.Text = "Contraseña:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(51, 143);
            this.lblUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(100, 15);
            this.lblUser.TabIndex = 28;
            this.lblUser.Text = "Usuario:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDbServer
            // 
            this.lblDbServer.Location = new System.Drawing.Point(9, 28);
            this.lblDbServer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDbServer.Name = "lblDbServer";
            this.lblDbServer.Size = new System.Drawing.Size(76, 15);
            this.lblDbServer.TabIndex = 27;
            this.lblDbServer.Text = "Servidor:";
            this.lblDbServer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.cmbLanguage);
            this.grpLanguage.Controls.Add(this.lblLanguage);
            this.grpLanguage.Controls.Add(this.lblLanguageInfo);
            this.grpLanguage.Location = new System.Drawing.Point(9, 210);
            this.grpLanguage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpLanguage.Size = new System.Drawing.Size(523, 115);
            this.grpLanguage.TabIndex = 43;
            this.grpLanguage.TabStop = false;
            this.grpLanguage.Text = "Idioma por Defecto";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(103, 83);
            this.cmbLanguage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(140, 23);
            this.cmbLanguage.TabIndex = 44;
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(14, 88);
            this.lblLanguage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(84, 15);
            this.lblLanguage.TabIndex = 43;
            this.lblLanguage.Text = "Idioma:";
            this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblLanguageInfo
            // 
            this.lblLanguageInfo.Location = new System.Drawing.Point(9, 23);
            this.lblLanguageInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLanguageInfo.Name = "lblLanguageInfo";
            this.lblLanguageInfo.Size = new System.Drawing.Size(490, 51);
            this.lblLanguageInfo.TabIndex = 38;
            this.lblLanguageInfo.Text = "Seleccione el idioma que se usará por defecto para mostrar los mensajes en pantalla de Ágora. Recuerde que también puede asignar idiomas específicos a cada usuario desde la Administración de Ágora.";
            // 
            // grpAdmin
            // 
            this.grpAdmin.Controls.Add(this.chkEnableHubHttpServerSSL);
            this.grpAdmin.Controls.Add(this.txtHttpHubPort);
            this.grpAdmin.Controls.Add(this.lblHubPort);
            this.grpAdmin.Controls.Add(this.lblHubInfo);
            this.grpAdmin.Location = new System.Drawing.Point(9, 9);
            this.grpAdmin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpAdmin.Name = "grpAdmin";
            this.grpAdmin.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpAdmin.Size = new System.Drawing.Size(523, 95);
            this.grpAdmin.TabIndex = 44;
            this.grpAdmin.TabStop = false;
            this.grpAdmin.Text = "Administración";
            // 
            // chkEnableHubHttpServerSSL
            // 
            this.chkEnableHubHttpServerSSL.AutoSize = true;
            this.chkEnableHubHttpServerSSL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableHubHttpServerSSL.Location = new System.Drawing.Point(223, 65);
            this.chkEnableHubHttpServerSSL.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableHubHttpServerSSL.Name = "chkEnableHubHttpServerSSL";
            this.chkEnableHubHttpServerSSL.Size = new System.Drawing.Size(160, 19);
            this.chkEnableHubHttpServerSSL.TabIndex = 69;
            this.chkEnableHubHttpServerSSL.Text = " SSL (Requiere certificado)";
            this.chkEnableHubHttpServerSSL.UseVisualStyleBackColor = true;
            // 
            // txtHttpHubPort
            // 
            this.txtHttpHubPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHttpHubPort.Location = new System.Drawing.Point(148, 62);
            this.txtHttpHubPort.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtHttpHubPort.Name = "txtHttpHubPort";
            this.txtHttpHubPort.Size = new System.Drawing.Size(51, 23);
            this.txtHttpHubPort.TabIndex = 67;
            this.txtHttpHubPort.Text = "25000";
            // 
            // lblHubPort
            // 
            this.lblHubPort.Location = new System.Drawing.Point(59, 62);
            this.lblHubPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHubPort.Name = "lblHubPort";
            this.lblHubPort.Size = new System.Drawing.Size(84, 23);
            this.lblHubPort.TabIndex = 68;
            this.lblHubPort.Text = "Puerto TCP:";
            this.lblHubPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHubInfo
            // 
            this.lblHubInfo.Location = new System.Drawing.Point(9, 28);
            this.lblHubInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHubInfo.Name = "lblHubInfo";
            this.lblHubInfo.Size = new System.Drawing.Size(453, 23);
            this.lblHubInfo.TabIndex = 65;
            this.lblHubInfo.Text = "Introduzca los parámetros de comunicaciones para la administración.";
            // 
            // grpPos
            // 
            this.grpPos.Controls.Add(this.chkEnablePosSSL);
            this.grpPos.Controls.Add(this.txtPosPort);
            this.grpPos.Controls.Add(this.lblPosPort);
            this.grpPos.Controls.Add(this.lblPosInfo);
            this.grpPos.Location = new System.Drawing.Point(13, 110);
            this.grpPos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpPos.Name = "grpPos";
            this.grpPos.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpPos.Size = new System.Drawing.Size(523, 94);
            this.grpPos.TabIndex = 45;
            this.grpPos.TabStop = false;
            this.grpPos.Text = "Punto de Venta";
            // 
            // chkEnablePosSSL
            // 
            this.chkEnablePosSSL.AutoSize = true;
            this.chkEnablePosSSL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnablePosSSL.Location = new System.Drawing.Point(223, 65);
            this.chkEnablePosSSL.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnablePosSSL.Name = "chkEnablePosSSL";
            this.chkEnablePosSSL.Size = new System.Drawing.Size(160, 19);
            this.chkEnablePosSSL.TabIndex = 69;
            this.chkEnablePosSSL.Text = " SSL (Requiere certificado)";
            this.chkEnablePosSSL.UseVisualStyleBackColor = true;
            // 
            // txtPosPort
            // 
            this.txtPosPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPosPort.Location = new System.Drawing.Point(148, 62);
            this.txtPosPort.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtPosPort.Name = "txtPosPort";
            this.txtPosPort.Size = new System.Drawing.Size(51, 23);
            this.txtPosPort.TabIndex = 67;
            this.txtPosPort.Text = "25000";
            // 
            // lblPosPort
            // 
            this.lblPosPort.Location = new System.Drawing.Point(59, 62);
            this.lblPosPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPosPort.Name = "lblPosPort";
            this.lblPosPort.Size = new System.Drawing.Size(84, 23);
            this.lblPosPort.TabIndex = 68;
            this.lblPosPort.Text = "Puerto TCP:";
            this.lblPosPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPosInfo
            // 
            this.lblPosInfo.Location = new System.Drawing.Point(9, 28);
            this.lblPosInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPosInfo.Name = "lblPosInfo";
            this.lblPosInfo.Size = new System.Drawing.Size(453, 23);
            this.lblPosInfo.TabIndex = 65;
            this.lblPosInfo.Text = "Introduzca los parámetros de comunicaciones para el punto de venta.";
            // 
            // ConfigureServerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 640);
            this.Controls.Add(this.grpPos);
            this.Controls.Add(this.grpAdmin);
            this.Controls.Add(this.grpLanguage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.grpDatabase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureServerView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ágora - Configuración del servidor";
            this.grpDatabase.ResumeLayout(false);
            this.grpDatabase.PerformLayout();
            this.grpLanguage.ResumeLayout(false);
            this.grpAdmin.ResumeLayout(false);
            this.grpAdmin.PerformLayout();
            this.grpPos.ResumeLayout(false);
            this.grpPos.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.GroupBox grpDatabase;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtDBName;
        private System.Windows.Forms.Label lblDbName;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblDbServer;
        private System.Windows.Forms.Label lblDbInfo;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.RadioButton rbtSqlServerSecurity;
        private System.Windows.Forms.Label lblAuthenticationMode;
        private System.Windows.Forms.RadioButton rbtIntegratedSecurity;
        private System.Windows.Forms.ComboBox cmbServer;
        private System.Windows.Forms.GroupBox grpLanguage;
        private System.Windows.Forms.Label lblLanguageInfo;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.GroupBox grpAdmin;
        private System.Windows.Forms.CheckBox chkEnableHubHttpServerSSL;
        private System.Windows.Forms.TextBox txtHttpHubPort;
        private System.Windows.Forms.Label lblHubPort;
        private System.Windows.Forms.Label lblHubInfo;
        private System.Windows.Forms.GroupBox grpPos;
        private System.Windows.Forms.CheckBox chkEnablePosSSL;
        private System.Windows.Forms.TextBox txtPosPort;
        private System.Windows.Forms.Label lblPosPort;
        private System.Windows.Forms.Label lblPosInfo;
    }
}
