using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.PosConfiguration.Properties;

namespace CALVILIO.POS.PosConfiguration.ServerConfiguration {
    partial class ServerConfigurationView {

        System.ComponentModel.IContainer components;
        GroupBox grpConnection;
        Label lblServer;
        TextBox txtServer;
        Label lblAdminPort;
        TextBox txtAdminPort;
        CheckBox chkAdminSSL;
        Label lblWebPosPort;
        TextBox txtWebPosPort;
        CheckBox chkWebPosSSL;
        Button btnCheckConnection;
        GroupBox grpWorkMode;
        CheckBox chkDisableServerComponents;
        Label lblWorkModeInfo;
        Button btnKeyboard;
        Button btnSave;
        Button btnCancel;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            this.grpConnection = new GroupBox();
            this.lblServer = new Label();
            this.txtServer = new TextBox();
            this.lblAdminPort = new Label();
            this.txtAdminPort = new TextBox();
            this.chkAdminSSL = new CheckBox();
            this.lblWebPosPort = new Label();
            this.txtWebPosPort = new TextBox();
            this.chkWebPosSSL = new CheckBox();
            this.btnCheckConnection = new Button();
            this.grpWorkMode = new GroupBox();
            this.chkDisableServerComponents = new CheckBox();
            this.lblWorkModeInfo = new Label();
            this.btnKeyboard = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.grpConnection.SuspendLayout();
            this.grpWorkMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpConnection
            // 
            this.grpConnection.Controls.Add(this.lblServer);
            this.grpConnection.Controls.Add(this.txtServer);
            this.grpConnection.Controls.Add(this.lblAdminPort);
            this.grpConnection.Controls.Add(this.txtAdminPort);
            this.grpConnection.Controls.Add(this.chkAdminSSL);
            this.grpConnection.Controls.Add(this.lblWebPosPort);
            this.grpConnection.Controls.Add(this.txtWebPosPort);
            this.grpConnection.Controls.Add(this.chkWebPosSSL);
            this.grpConnection.Controls.Add(this.btnCheckConnection);
            this.grpConnection.Location = new Point(8, 8);
            this.grpConnection.Name = "grpConnection";
            this.grpConnection.Size = new Size(384, 140);
            this.grpConnection.TabIndex = 0;
            this.grpConnection.TabStop = false;
            this.grpConnection.Text = "Parámetros de Conexión";
            // 
            // lblServer
            // 
            this.lblServer.Location = new Point(8, 28);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(140, 16);
            this.lblServer.Text = "Servidor:";
            this.lblServer.TextAlign = ContentAlignment.TopRight;
            // 
            // txtServer
            // 
            this.txtServer.BorderStyle = BorderStyle.FixedSingle;
            this.txtServer.Location = new Point(152, 24);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new Size(200, 20);
            this.txtServer.TabIndex = 0;
            // 
            // lblAdminPort
            // 
            this.lblAdminPort.Location = new Point(8, 56);
            this.lblAdminPort.Name = "lblAdminPort";
            this.lblAdminPort.Size = new Size(140, 16);
            this.lblAdminPort.Text = "Puerto Admininstración:";
            this.lblAdminPort.TextAlign = ContentAlignment.TopRight;
            // 
            // txtAdminPort
            // 
            this.txtAdminPort.BorderStyle = BorderStyle.FixedSingle;
            this.txtAdminPort.Location = new Point(152, 52);
            this.txtAdminPort.Name = "txtAdminPort";
            this.txtAdminPort.Size = new Size(64, 20);
            this.txtAdminPort.TabIndex = 1;
            // 
            // chkAdminSSL
            // 
            this.chkAdminSSL.Location = new Point(240, 52);
            this.chkAdminSSL.Name = "chkAdminSSL";
            this.chkAdminSSL.Size = new Size(132, 20);
            this.chkAdminSSL.TabIndex = 2;
            this.chkAdminSSL.Text = "Requiere SSL";
            // 
            // lblWebPosPort
            // 
            this.lblWebPosPort.Location = new Point(8, 84);
            this.lblWebPosPort.Name = "lblWebPosPort";
            this.lblWebPosPort.Size = new Size(140, 16);
            this.lblWebPosPort.Text = "Puerto Punto de Venta:";
            this.lblWebPosPort.TextAlign = ContentAlignment.TopRight;
            // 
            // txtWebPosPort
            // 
            this.txtWebPosPort.BorderStyle = BorderStyle.FixedSingle;
            this.txtWebPosPort.Location = new Point(152, 80);
            this.txtWebPosPort.Name = "txtWebPosPort";
            this.txtWebPosPort.Size = new Size(64, 20);
            this.txtWebPosPort.TabIndex = 3;
            // 
            // chkWebPosSSL
            // 
            this.chkWebPosSSL.Location = new Point(240, 80);
            this.chkWebPosSSL.Name = "chkWebPosSSL";
            this.chkWebPosSSL.Size = new Size(132, 20);
            this.chkWebPosSSL.TabIndex = 4;
            this.chkWebPosSSL.Text = "Requiere SSL";
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.FlatStyle = FlatStyle.Flat;
            this.btnCheckConnection.Location = new Point(232, 108);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Size = new Size(140, 23);
            this.btnCheckConnection.TabIndex = 5;
            this.btnCheckConnection.Text = "Comprobar conexión";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            // 
            // grpWorkMode
            // 
            this.grpWorkMode.Controls.Add(this.chkDisableServerComponents);
            this.grpWorkMode.Controls.Add(this.lblWorkModeInfo);
            this.grpWorkMode.Location = new Point(8, 156);
            this.grpWorkMode.Name = "grpWorkMode";
            this.grpWorkMode.Size = new Size(384, 76);
            this.grpWorkMode.TabIndex = 1;
            this.grpWorkMode.TabStop = false;
            this.grpWorkMode.Text = "Modo de Funcionamiento";
            // 
            // chkDisableServerComponents
            // 
            this.chkDisableServerComponents.Location = new Point(16, 22);
            this.chkDisableServerComponents.Name = "chkDisableServerComponents";
            this.chkDisableServerComponents.Size = new Size(356, 20);
            this.chkDisableServerComponents.TabIndex = 0;
            this.chkDisableServerComponents.Text = "Este equipo sólo se utiliza como cliente. ";
            // 
            // lblWorkModeInfo
            // 
            this.lblWorkModeInfo.Location = new Point(32, 46);
            this.lblWorkModeInfo.Name = "lblWorkModeInfo";
            this.lblWorkModeInfo.Size = new Size(340, 24);
            this.lblWorkModeInfo.Text = "Las funciones de servidor quedarán desactivadas en este equipo.";
            // 
            // btnKeyboard
            // 
            this.btnKeyboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnKeyboard.FlatStyle = FlatStyle.Flat;
            this.btnKeyboard.Image = Resources.Keyboard_32x32;
            this.btnKeyboard.Location = new Point(8, 244);
            this.btnKeyboard.Name = "btnKeyboard";
            this.btnKeyboard.Size = new Size(28, 23);
            this.btnKeyboard.TabIndex = 4;
            this.btnKeyboard.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Location = new Point(236, 244);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Guardar";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(317, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ServerConfigurationView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 275);
            this.Controls.Add(this.grpConnection);
            this.Controls.Add(this.grpWorkMode);
            this.Controls.Add(this.btnKeyboard);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Resources.Agora;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerConfigurationView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Configurar Conexión";
            this.TopMost = true;
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            this.grpWorkMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
