namespace CALVILIO.POS.Wizard.UI.Pages.PreparationPrinters
{
    partial class PreparationPrintersPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkSendKitchenPreparations;
        private System.Windows.Forms.Button btnPrintKitchenPreparation;
        private System.Windows.Forms.Label lblKitchenPrinter;
        private System.Windows.Forms.ComboBox cmbKitchenPrinters;
        private System.Windows.Forms.Panel pnlPrinters;
        private System.Windows.Forms.CheckBox chkSendBarPreparations;
        private System.Windows.Forms.Button btnPrintBarPreparation;
        private System.Windows.Forms.Label lblBarPrinter;
        private System.Windows.Forms.ComboBox cmbBarPrinters;        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreparationPrintersPage));
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkSendKitchenPreparations = new System.Windows.Forms.CheckBox();
            this.btnPrintKitchenPreparation = new System.Windows.Forms.Button();
            this.lblKitchenPrinter = new System.Windows.Forms.Label();
            this.cmbKitchenPrinters = new System.Windows.Forms.ComboBox();
            this.pnlPrinters = new System.Windows.Forms.Panel();
            this.chkSendBarPreparations = new System.Windows.Forms.CheckBox();
            this.btnPrintBarPreparation = new System.Windows.Forms.Button();
            this.lblBarPrinter = new System.Windows.Forms.Label();
            this.cmbBarPrinters = new System.Windows.Forms.ComboBox();
            this.pnlPrinters.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(444, 44);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // chkSendKitchenPreparations
            // 
            this.chkSendKitchenPreparations.AutoSize = true;
            this.chkSendKitchenPreparations.Location = new System.Drawing.Point(89, 184);
            this.chkSendKitchenPreparations.Name = "chkSendKitchenPreparations";
            this.chkSendKitchenPreparations.Size = new System.Drawing.Size(152, 17);
            this.chkSendKitchenPreparations.TabIndex = 12;
            this.chkSendKitchenPreparations.Text = "Enviar comandas a cocina";
            this.chkSendKitchenPreparations.UseVisualStyleBackColor = true;
            // 
            // btnPrintKitchenPreparation
            // 
            this.btnPrintKitchenPreparation.Location = new System.Drawing.Point(329, 208);
            this.btnPrintKitchenPreparation.Name = "btnPrintKitchenPreparation";
            this.btnPrintKitchenPreparation.Size = new System.Drawing.Size(75, 23);
            this.btnPrintKitchenPreparation.TabIndex = 11;
            this.btnPrintKitchenPreparation.Text = "Probar";
            this.btnPrintKitchenPreparation.UseVisualStyleBackColor = true;
            // 
            // lblKitchenPrinter
            // 
            this.lblKitchenPrinter.Location = new System.Drawing.Point(60, 212);
            this.lblKitchenPrinter.Name = "lblKitchenPrinter";
            this.lblKitchenPrinter.Size = new System.Drawing.Size(130, 13);
            this.lblKitchenPrinter.TabIndex = 10;
            this.lblKitchenPrinter.Text = "Impresora:";
            this.lblKitchenPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbKitchenPrinters
            // 
            this.cmbKitchenPrinters.FormattingEnabled = true;
            this.cmbKitchenPrinters.Location = new System.Drawing.Point(198, 208);
            this.cmbKitchenPrinters.Name = "cmbKitchenPrinters";
            this.cmbKitchenPrinters.Size = new System.Drawing.Size(121, 21);
            this.cmbKitchenPrinters.TabIndex = 9;
            // 
            // pnlPrinters
            // 
            this.pnlPrinters.Controls.Add(this.chkSendBarPreparations);
            this.pnlPrinters.Controls.Add(this.btnPrintBarPreparation);
            this.pnlPrinters.Controls.Add(this.lblBarPrinter);
            this.pnlPrinters.Controls.Add(this.cmbBarPrinters);
            this.pnlPrinters.Location = new System.Drawing.Point(28, 124);
            this.pnlPrinters.Name = "pnlPrinters";
            this.pnlPrinters.Size = new System.Drawing.Size(436, 56);
            this.pnlPrinters.TabIndex = 13;
            // 
            // chkSendBarPreparations
            // 
            this.chkSendBarPreparations.AutoSize = true;
            this.chkSendBarPreparations.Location = new System.Drawing.Point(60, 4);
            this.chkSendBarPreparations.Name = "chkSendBarPreparations";
            this.chkSendBarPreparations.Size = new System.Drawing.Size(144, 17);
            this.chkSendBarPreparations.TabIndex = 12;
            this.chkSendBarPreparations.Text = "Enviar comandas a barra";
            this.chkSendBarPreparations.UseVisualStyleBackColor = true;
            // 
            // btnPrintBarPreparation
            // 
            this.btnPrintBarPreparation.Location = new System.Drawing.Point(300, 28);
            this.btnPrintBarPreparation.Name = "btnPrintBarPreparation";
            this.btnPrintBarPreparation.Size = new System.Drawing.Size(75, 23);
            this.btnPrintBarPreparation.TabIndex = 11;
            this.btnPrintBarPreparation.Text = "Probar";
            this.btnPrintBarPreparation.UseVisualStyleBackColor = true;
            // 
            // lblBarPrinter
            // 
            this.lblBarPrinter.Location = new System.Drawing.Point(31, 32);
            this.lblBarPrinter.Name = "lblBarPrinter";
            this.lblBarPrinter.Size = new System.Drawing.Size(130, 13);
            this.lblBarPrinter.TabIndex = 10;
            this.lblBarPrinter.Text = "Impresora:";
            this.lblBarPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbBarPrinters
            // 
            this.cmbBarPrinters.FormattingEnabled = true;
            this.cmbBarPrinters.Location = new System.Drawing.Point(169, 28);
            this.cmbBarPrinters.Name = "cmbBarPrinters";
            this.cmbBarPrinters.Size = new System.Drawing.Size(121, 21);
            this.cmbBarPrinters.TabIndex = 9;
            // 
            // PreparationPrintersPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Configurar órdenes a cocina";
            this.Controls.Add(this.pnlPrinters);
            this.Controls.Add(this.chkSendKitchenPreparations);
            this.Controls.Add(this.btnPrintKitchenPreparation);
            this.Controls.Add(this.lblKitchenPrinter);
            this.Controls.Add(this.cmbKitchenPrinters);
            this.Controls.Add(this.lblInfo);
            this.Name = "PreparationPrintersPage";
            this.Preface = "Configure el modo de envío de comandas a cocina";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.cmbKitchenPrinters, 0);
            this.Controls.SetChildIndex(this.lblKitchenPrinter, 0);
            this.Controls.SetChildIndex(this.btnPrintKitchenPreparation, 0);
            this.Controls.SetChildIndex(this.chkSendKitchenPreparations, 0);
            this.Controls.SetChildIndex(this.pnlPrinters, 0);
            this.pnlPrinters.ResumeLayout(false);
            this.pnlPrinters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        
    }
}
