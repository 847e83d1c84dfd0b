namespace CALVILIO.POS.Wizard.UI.Pages.Printer
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class PrinterPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrinterPage));
            this.lblInfo = new Label();
            this.cmbPrinters = new ComboBox();
            this.lblPrinter = new Label();
            this.btnTestPrinter = new Button();
            this.lblType = new Label();
            this.cmbPrintTemplateType = new ComboBox();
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
            // cmbPrinters
            // 
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Location = new System.Drawing.Point(178, 145);
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.Size = new System.Drawing.Size(201, 21);
            this.cmbPrinters.TabIndex = 5;
            // 
            // lblPrinter
            // 
            this.lblPrinter.Location = new System.Drawing.Point(20, 148);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(152, 13);
            this.lblPrinter.TabIndex = 6;
            this.lblPrinter.Text = "Impresora:";
            this.lblPrinter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnTestPrinter
            // 
            this.btnTestPrinter.Location = new System.Drawing.Point(236, 208);
            this.btnTestPrinter.Name = "btnTestPrinter";
            this.btnTestPrinter.Size = new System.Drawing.Size(75, 23);
            this.btnTestPrinter.TabIndex = 7;
            this.btnTestPrinter.Text = "Probar";
            this.btnTestPrinter.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(20, 180);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(152, 13);
            this.lblType.TabIndex = 8;
            this.lblType.Text = "Tipo:";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbPrintTemplateType
            // 
            this.cmbPrintTemplateType.FormattingEnabled = true;
            this.cmbPrintTemplateType.Location = new System.Drawing.Point(179, 176);
            this.cmbPrintTemplateType.Name = "cmbPrintTemplateType";
            this.cmbPrintTemplateType.Size = new System.Drawing.Size(200, 21);
            this.cmbPrintTemplateType.TabIndex = 9;
            // 
            // PrinterPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Seleccionar impresora de tickets";
            this.Controls.Add(this.cmbPrintTemplateType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.btnTestPrinter);
            this.Controls.Add(this.lblPrinter);
            this.Controls.Add(this.cmbPrinters);
            this.Controls.Add(this.lblInfo);
            this.Name = "PrinterPage";
            this.Preface = "Seleccione la impresora que va a utilizar para imprimir los tickets";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.cmbPrinters, 0);
            this.Controls.SetChildIndex(this.lblPrinter, 0);
            this.Controls.SetChildIndex(this.btnTestPrinter, 0);
            this.Controls.SetChildIndex(this.lblType, 0);
            this.Controls.SetChildIndex(this.cmbPrintTemplateType, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblInfo;

        private ComboBox cmbPrinters;

        private Label lblPrinter;

        private Button btnTestPrinter;

        private Label lblType;

        private ComboBox cmbPrintTemplateType;

    }
}
