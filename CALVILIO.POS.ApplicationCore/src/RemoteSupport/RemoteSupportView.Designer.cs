namespace CALVILIO.POS.ApplicationCore.RemoteSupport
{
    partial class RemoteSupportView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteSupportView));
            this.btnClose = new System.Windows.Forms.Button();
            this.grpRemoteSupport = new System.Windows.Forms.GroupBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblRemoteSupportConditions = new System.Windows.Forms.Label();
            this.grpRemoteSupport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(344, 213);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Cerrar";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // grpRemoteSupport
            // 
            this.grpRemoteSupport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRemoteSupport.Controls.Add(this.btnConnect);
            this.grpRemoteSupport.Controls.Add(this.lblRemoteSupportConditions);
            this.grpRemoteSupport.Location = new System.Drawing.Point(8, 8);
            this.grpRemoteSupport.Name = "grpRemoteSupport";
            this.grpRemoteSupport.Size = new System.Drawing.Size(420, 201);
            this.grpRemoteSupport.TabIndex = 1;
            this.grpRemoteSupport.TabStop = false;
            this.grpRemoteSupport.Text = "Asistencia Remota";
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnect.Location = new System.Drawing.Point(173, 168);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 1;
            this.btnConnect.Text = "Activar";
            this.btnConnect.UseVisualStyleBackColor = true;
            // 
            // lblRemoteSupportConditions
            // 
            this.lblRemoteSupportConditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemoteSupportConditions.Location = new System.Drawing.Point(12, 24);
            this.lblRemoteSupportConditions.Name = "lblRemoteSupportConditions";
            this.lblRemoteSupportConditions.Size = new System.Drawing.Size(400, 140);
            this.lblRemoteSupportConditions.TabIndex = 0;
            this.lblRemoteSupportConditions.Text = "El sistema de asistencia remota de Ágora permite que un técnico de CALVILIO Microelectronics se conecte a su equipo para ayudarle a resolver problemas.\r\n\r\nPara solicitar la asistencia remota, deberá:\r\n\r\n- Tener un contrato de mantenimiento en vigor con CALVILIO.\r\n\r\n- Contactar con el equipo de soporte de CALVILIO.\r\n\r\n- Asegurarse de que este equipo dispone una conexión a internet.";
            // 
            // RemoteSupportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 242);
            this.Controls.Add(this.grpRemoteSupport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "RemoteSupportView";
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Asistencia Remota";
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.grpRemoteSupport, 0);
            this.grpRemoteSupport.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpRemoteSupport;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblRemoteSupportConditions;
    }
}
