namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    partial class ConfigureCentralizationSettingsView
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
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.chkEnableHubConnection = new System.Windows.Forms.CheckBox();
            this.lblHubInfo = new System.Windows.Forms.Label();
            this.txtHubConnectionToken = new System.Windows.Forms.TextBox();
            this.txtHubUrl = new System.Windows.Forms.TextBox();
            this.lblHubConnectionToken = new System.Windows.Forms.Label();
            this.lblHubUrl = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpModules.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpModules
            // 
            this.grpModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpModules.Controls.Add(this.chkEnableHubConnection);
            this.grpModules.Controls.Add(this.lblHubInfo);
            this.grpModules.Controls.Add(this.txtHubConnectionToken);
            this.grpModules.Controls.Add(this.txtHubUrl);
            this.grpModules.Controls.Add(this.lblHubConnectionToken);
            this.grpModules.Controls.Add(this.lblHubUrl);
            this.grpModules.Location = new System.Drawing.Point(4, 4);
            this.grpModules.Name = "grpModules";
            this.grpModules.Size = new System.Drawing.Size(410, 147);
            this.grpModules.TabIndex = 0;
            this.grpModules.TabStop = false;
            this.grpModules.Text = "Configuración";
            // 
            // chkEnableHubConnection
            // 
            this.chkEnableHubConnection.AutoSize = true;
            this.chkEnableHubConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableHubConnection.Location = new System.Drawing.Point(16, 64);
            this.chkEnableHubConnection.Name = "chkEnableHubConnection";
            this.chkEnableHubConnection.Size = new System.Drawing.Size(163, 17);
            this.chkEnableHubConnection.TabIndex = 73;
            this.chkEnableHubConnection.Text = "Habilitar conexión con central";
            this.chkEnableHubConnection.UseVisualStyleBackColor = true;
            // 
            // lblHubInfo
            // 
            this.lblHubInfo.Location = new System.Drawing.Point(8, 24);
            this.lblHubInfo.Name = "lblHubInfo";
            this.lblHubInfo.Size = new System.Drawing.Size(388, 32);
            this.lblHubInfo.TabIndex = 65;
            this.lblHubInfo.Text = "Introduzca los parámetros de conexión con la central para realizar el intercambio" +
    " de datos.";
            // 
            // txtHubConnectionToken
            // 
            this.txtHubConnectionToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHubConnectionToken.Location = new System.Drawing.Point(164, 116);
            this.txtHubConnectionToken.Name = "txtHubConnectionToken";
            this.txtHubConnectionToken.PasswordChar = '*';
            this.txtHubConnectionToken.Size = new System.Drawing.Size(216, 20);
            this.txtHubConnectionToken.TabIndex = 3;
            // 
            // txtHubUrl
            // 
            this.txtHubUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHubUrl.Location = new System.Drawing.Point(164, 88);
            this.txtHubUrl.Name = "txtHubUrl";
            this.txtHubUrl.Size = new System.Drawing.Size(216, 20);
            this.txtHubUrl.TabIndex = 0;
            // 
            // lblHubConnectionToken
            // 
            this.lblHubConnectionToken.Location = new System.Drawing.Point(41, 120);
            this.lblHubConnectionToken.Name = "lblHubConnectionToken";
            this.lblHubConnectionToken.Size = new System.Drawing.Size(116, 16);
            this.lblHubConnectionToken.TabIndex = 72;
            this.lblHubConnectionToken.Text = "Clave de Conexión:";
            // 
            // lblHubUrl
            // 
            this.lblHubUrl.Location = new System.Drawing.Point(41, 91);
            this.lblHubUrl.Name = "lblHubUrl";
            this.lblHubUrl.Size = new System.Drawing.Size(112, 17);
            this.lblHubUrl.TabIndex = 70;
            this.lblHubUrl.Text = "Url de Conexión:";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(255, 156);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(335, 156);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ConfigureCentralizationSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 184);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureCentralizationSettingsView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Editar Configuración";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpModules;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblHubInfo;
        private System.Windows.Forms.TextBox txtHubConnectionToken;
        private System.Windows.Forms.TextBox txtHubUrl;
        private System.Windows.Forms.Label lblHubConnectionToken;
        private System.Windows.Forms.Label lblHubUrl;
        private System.Windows.Forms.CheckBox chkEnableHubConnection;
    }
}
