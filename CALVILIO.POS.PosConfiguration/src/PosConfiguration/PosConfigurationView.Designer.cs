namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    partial class PosConfigurationView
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
            this.btnSave = new System.Windows.Forms.Button();
            this.grpSelectPos = new System.Windows.Forms.GroupBox();
            this.pnlDataGrid = new System.Windows.Forms.Panel();
            this.lblSelectPos = new System.Windows.Forms.Label();
            this.lblSkinName = new System.Windows.Forms.Label();
            this.grpConfigureSkin = new System.Windows.Forms.GroupBox();
            this.cmbSkins = new System.Windows.Forms.ComboBox();
            this.lblConfigureSkin = new System.Windows.Forms.Label();
            this.lblCurrentSkin = new System.Windows.Forms.Label();
            this.pctSkin = new System.Windows.Forms.PictureBox();
            this.grpLanguage = new System.Windows.Forms.GroupBox();
            this.pnlMonitor = new System.Windows.Forms.Panel();
            this.lblMonitorLanguage = new System.Windows.Forms.Label();
            this.lnkLanguage = new System.Windows.Forms.LinkLabel();
            this.pnlLanguage = new System.Windows.Forms.Panel();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblLanguageInfo = new System.Windows.Forms.Label();
            this.grpConfigurePassword = new System.Windows.Forms.GroupBox();
            this.lblPasswordValue = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblConfigurePassword = new System.Windows.Forms.Label();
            this.btnConfigurePassword = new System.Windows.Forms.Button();
            this.lnkCompatibilityOptions = new System.Windows.Forms.LinkLabel();
            this.grpSelectPos.SuspendLayout();
            this.grpConfigureSkin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctSkin)).BeginInit();
            this.grpLanguage.SuspendLayout();
            this.pnlMonitor.SuspendLayout();
            this.pnlLanguage.SuspendLayout();
            this.grpConfigurePassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(376, 480);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(296, 480);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Aceptar";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // grpSelectPos
            // 
            this.grpSelectPos.Controls.Add(this.pnlDataGrid);
            this.grpSelectPos.Controls.Add(this.lblSelectPos);
            this.grpSelectPos.Location = new System.Drawing.Point(8, 4);
            this.grpSelectPos.Name = "grpSelectPos";
            this.grpSelectPos.Size = new System.Drawing.Size(444, 160);
            this.grpSelectPos.TabIndex = 8;
            this.grpSelectPos.TabStop = false;
            this.grpSelectPos.Text = "Asignar Punto de Venta";
            // 
            // pnlDataGrid
            // 
            this.pnlDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDataGrid.Location = new System.Drawing.Point(8, 40);
            this.pnlDataGrid.Name = "pnlDataGrid";
            this.pnlDataGrid.Size = new System.Drawing.Size(428, 108);
            this.pnlDataGrid.TabIndex = 7;
            // 
            // lblSelectPos
            // 
            this.lblSelectPos.AutoSize = true;
            this.lblSelectPos.Location = new System.Drawing.Point(8, 20);
            this.lblSelectPos.Name = "lblSelectPos";
            this.lblSelectPos.Size = new System.Drawing.Size(335, 13);
            this.lblSelectPos.TabIndex = 6;
            this.lblSelectPos.Text = "Seleccione a qué Punto de Venta se corresponde la máquina actual :";
            // 
            // lblSkinName
            // 
            this.lblSkinName.AutoEllipsis = true;
            this.lblSkinName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSkinName.Location = new System.Drawing.Point(140, 72);
            this.lblSkinName.Name = "lblSkinName";
            this.lblSkinName.Size = new System.Drawing.Size(84, 20);
            this.lblSkinName.TabIndex = 9;
            // 
            // grpConfigureSkin
            // 
            this.grpConfigureSkin.Controls.Add(this.cmbSkins);
            this.grpConfigureSkin.Controls.Add(this.lblConfigureSkin);
            this.grpConfigureSkin.Controls.Add(this.lblCurrentSkin);
            this.grpConfigureSkin.Controls.Add(this.pctSkin);
            this.grpConfigureSkin.Controls.Add(this.lblSkinName);
            this.grpConfigureSkin.Location = new System.Drawing.Point(8, 252);
            this.grpConfigureSkin.Name = "grpConfigureSkin";
            this.grpConfigureSkin.Size = new System.Drawing.Size(444, 120);
            this.grpConfigureSkin.TabIndex = 10;
            this.grpConfigureSkin.TabStop = false;
            this.grpConfigureSkin.Text = "Configurar Aspecto Gráfico";
            // 
            // cmbSkins
            // 
            this.cmbSkins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkins.FormattingEnabled = true;
            this.cmbSkins.Location = new System.Drawing.Point(142, 69);
            this.cmbSkins.Name = "cmbSkins";
            this.cmbSkins.Size = new System.Drawing.Size(161, 21);
            this.cmbSkins.TabIndex = 25;
            // 
            // lblConfigureSkin
            // 
            this.lblConfigureSkin.Location = new System.Drawing.Point(8, 28);
            this.lblConfigureSkin.Name = "lblConfigureSkin";
            this.lblConfigureSkin.Size = new System.Drawing.Size(292, 28);
            this.lblConfigureSkin.TabIndex = 24;
            this.lblConfigureSkin.Text = "Configure el tema de pantalla de Ágora a su gusto personal o a la decoración de s" +
                "u local.";
            // 
            // lblCurrentSkin
            // 
            this.lblCurrentSkin.Location = new System.Drawing.Point(16, 72);
            this.lblCurrentSkin.Name = "lblCurrentSkin";
            this.lblCurrentSkin.Size = new System.Drawing.Size(120, 13);
            this.lblCurrentSkin.TabIndex = 12;
            this.lblCurrentSkin.Text = "Configuración actual:";
            this.lblCurrentSkin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pctSkin
            // 
            this.pctSkin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctSkin.Location = new System.Drawing.Point(316, 16);
            this.pctSkin.Name = "pctSkin";
            this.pctSkin.Size = new System.Drawing.Size(120, 96);
            this.pctSkin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctSkin.TabIndex = 11;
            this.pctSkin.TabStop = false;
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.pnlMonitor);
            this.grpLanguage.Controls.Add(this.pnlLanguage);
            this.grpLanguage.Location = new System.Drawing.Point(8, 168);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Size = new System.Drawing.Size(444, 76);
            this.grpLanguage.TabIndex = 11;
            this.grpLanguage.TabStop = false;
            this.grpLanguage.Text = "Idioma";
            // 
            // pnlMonitor
            // 
            this.pnlMonitor.Controls.Add(this.lblMonitorLanguage);
            this.pnlMonitor.Controls.Add(this.lnkLanguage);
            this.pnlMonitor.Location = new System.Drawing.Point(4, 16);
            this.pnlMonitor.Name = "pnlMonitor";
            this.pnlMonitor.Size = new System.Drawing.Size(436, 56);
            this.pnlMonitor.TabIndex = 25;
            // 
            // lblMonitorLanguage
            // 
            this.lblMonitorLanguage.Location = new System.Drawing.Point(4, 4);
            this.lblMonitorLanguage.Name = "lblMonitorLanguage";
            this.lblMonitorLanguage.Size = new System.Drawing.Size(424, 28);
            this.lblMonitorLanguage.TabIndex = 9;
            this.lblMonitorLanguage.Text = "Seleccione el idioma por defecto en Herramientas -> Configurar Servidor del Monit" +
                "or de Ágora.";
            // 
            // lnkLanguage
            // 
            this.lnkLanguage.Location = new System.Drawing.Point(140, 32);
            this.lnkLanguage.Name = "lnkLanguage";
            this.lnkLanguage.Size = new System.Drawing.Size(180, 20);
            this.lnkLanguage.TabIndex = 8;
            this.lnkLanguage.TabStop = true;
            this.lnkLanguage.Text = " Monitor de Ágora";
            // 
            // pnlLanguage
            // 
            this.pnlLanguage.Controls.Add(this.cmbLanguage);
            this.pnlLanguage.Controls.Add(this.lblLanguage);
            this.pnlLanguage.Controls.Add(this.lblLanguageInfo);
            this.pnlLanguage.Location = new System.Drawing.Point(4, 16);
            this.pnlLanguage.Name = "pnlLanguage";
            this.pnlLanguage.Size = new System.Drawing.Size(436, 56);
            this.pnlLanguage.TabIndex = 32;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(128, 24);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(144, 21);
            this.cmbLanguage.TabIndex = 34;
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(28, 28);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(84, 13);
            this.lblLanguage.TabIndex = 33;
            this.lblLanguage.Text = "Idioma:";
            this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblLanguageInfo
            // 
            this.lblLanguageInfo.Location = new System.Drawing.Point(4, 4);
            this.lblLanguageInfo.Name = "lblLanguageInfo";
            this.lblLanguageInfo.Size = new System.Drawing.Size(416, 20);
            this.lblLanguageInfo.TabIndex = 32;
            this.lblLanguageInfo.Text = "Seleccione el idioma por defecto que se utilizará en este equipo";
            // 
            // grpConfigurePassword
            // 
            this.grpConfigurePassword.Controls.Add(this.lblPasswordValue);
            this.grpConfigurePassword.Controls.Add(this.lblPassword);
            this.grpConfigurePassword.Controls.Add(this.lblConfigurePassword);
            this.grpConfigurePassword.Controls.Add(this.btnConfigurePassword);
            this.grpConfigurePassword.Location = new System.Drawing.Point(8, 376);
            this.grpConfigurePassword.Name = "grpConfigurePassword";
            this.grpConfigurePassword.Size = new System.Drawing.Size(444, 96);
            this.grpConfigurePassword.TabIndex = 12;
            this.grpConfigurePassword.TabStop = false;
            this.grpConfigurePassword.Text = "Seguridad";
            // 
            // lblPasswordValue
            // 
            this.lblPasswordValue.AutoEllipsis = true;
            this.lblPasswordValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordValue.Location = new System.Drawing.Point(140, 68);
            this.lblPasswordValue.Name = "lblPasswordValue";
            this.lblPasswordValue.Size = new System.Drawing.Size(84, 20);
            this.lblPasswordValue.TabIndex = 26;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(16, 68);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(120, 13);
            this.lblPassword.TabIndex = 25;
            this.lblPassword.Text = "Clave:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblConfigurePassword
            // 
            this.lblConfigurePassword.Location = new System.Drawing.Point(8, 28);
            this.lblConfigurePassword.Name = "lblConfigurePassword";
            this.lblConfigurePassword.Size = new System.Drawing.Size(424, 28);
            this.lblConfigurePassword.TabIndex = 24;
            this.lblConfigurePassword.Text = "Si lo desea puede configurar una clave para salir al sistema operativo";
            // 
            // btnConfigurePassword
            // 
            this.btnConfigurePassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfigurePassword.Location = new System.Drawing.Point(228, 64);
            this.btnConfigurePassword.Name = "btnConfigurePassword";
            this.btnConfigurePassword.Size = new System.Drawing.Size(75, 23);
            this.btnConfigurePassword.TabIndex = 10;
            this.btnConfigurePassword.Text = "Configurar";
            this.btnConfigurePassword.UseVisualStyleBackColor = true;
            // 
            // lnkCompatibilityOptions
            // 
            this.lnkCompatibilityOptions.Location = new System.Drawing.Point(12, 488);
            this.lnkCompatibilityOptions.Name = "lnkCompatibilityOptions";
            this.lnkCompatibilityOptions.Size = new System.Drawing.Size(272, 20);
            this.lnkCompatibilityOptions.TabIndex = 10;
            this.lnkCompatibilityOptions.TabStop = true;
            this.lnkCompatibilityOptions.Text = "Opciones avanzadas de compatibilidad";
            // 
            // PosConfigurationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 509);
            this.Controls.Add(this.lnkCompatibilityOptions);
            this.Controls.Add(this.grpConfigurePassword);
            this.Controls.Add(this.grpLanguage);
            this.Controls.Add(this.grpConfigureSkin);
            this.Controls.Add(this.grpSelectPos);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::CALVILIO.POS.PosConfiguration.Properties.Resources.Agora;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PosConfigurationView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ágora - Asignar Punto de Venta";
            this.TopMost = true;
            this.grpSelectPos.ResumeLayout(false);
            this.grpSelectPos.PerformLayout();
            this.grpConfigureSkin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctSkin)).EndInit();
            this.grpLanguage.ResumeLayout(false);
            this.pnlMonitor.ResumeLayout(false);
            this.pnlLanguage.ResumeLayout(false);
            this.grpConfigurePassword.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox grpSelectPos;
        protected System.Windows.Forms.Panel pnlDataGrid;
        private System.Windows.Forms.Label lblSelectPos;
        private System.Windows.Forms.Label lblSkinName;
        private System.Windows.Forms.GroupBox grpConfigureSkin;
        private System.Windows.Forms.PictureBox pctSkin;
        private System.Windows.Forms.Label lblCurrentSkin;
        private System.Windows.Forms.Label lblConfigureSkin;
        private System.Windows.Forms.GroupBox grpLanguage;
        private System.Windows.Forms.Panel pnlLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblLanguageInfo;
        private System.Windows.Forms.Panel pnlMonitor;
        private System.Windows.Forms.Label lblMonitorLanguage;
        private System.Windows.Forms.LinkLabel lnkLanguage;
        private System.Windows.Forms.GroupBox grpConfigurePassword;
        private System.Windows.Forms.Label lblConfigurePassword;
        private System.Windows.Forms.Button btnConfigurePassword;
        private System.Windows.Forms.Label lblPasswordValue;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.ComboBox cmbSkins;
        private System.Windows.Forms.LinkLabel lnkCompatibilityOptions;
    }
}
