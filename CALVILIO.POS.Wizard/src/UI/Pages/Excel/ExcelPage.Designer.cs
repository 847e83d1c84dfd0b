namespace CALVILIO.POS.Wizard.UI.Pages.Excel
{
    partial class ExcelPage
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkCreateExcelFile = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFileFullName = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(448, 56);
            this.lblInfo.TabIndex = 6;
            this.lblInfo.Text = "Ágora le permite exportar los precios de los productos a un libro de Microsoft Ex" +
                "cel para poder establecer las tarifas de una forma cómoda y luego importarlas ut" +
                "ilizando la Administración de Ágora.";
            // 
            // chkCreateExcelFile
            // 
            this.chkCreateExcelFile.AutoSize = true;
            this.chkCreateExcelFile.Location = new System.Drawing.Point(52, 132);
            this.chkCreateExcelFile.Name = "chkCreateExcelFile";
            this.chkCreateExcelFile.Size = new System.Drawing.Size(213, 17);
            this.chkCreateExcelFile.TabIndex = 7;
            this.chkCreateExcelFile.Text = "Crear fichero de importación de precios:";
            this.chkCreateExcelFile.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowse.Location = new System.Drawing.Point(424, 152);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnBrowse.TabIndex = 10;
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // txtFileFullName
            // 
            this.txtFileFullName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.txtFileFullName.Location = new System.Drawing.Point(120, 152);
            this.txtFileFullName.Name = "txtFileFullName";
            this.txtFileFullName.Size = new System.Drawing.Size(284, 20);
            this.txtFileFullName.TabIndex = 9;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xls";
            this.saveFileDialog.FileName = "precios";
            this.saveFileDialog.Filter = "(*.xls)|*.xls";
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(20, 156);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(97, 13);
            this.lblFile.TabIndex = 11;
            this.lblFile.Text = "Fichero:";
            this.lblFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ExcelPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Generar fichero excel para importación de precios";
            this.Controls.Add(this.chkCreateExcelFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFileFullName);
            this.Controls.Add(this.lblInfo);
            this.Name = "ExcelPage";
            this.Preface = "Elija el nombre del fichero para la importación de los precios.";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.txtFileFullName, 0);
            this.Controls.SetChildIndex(this.btnBrowse, 0);
            this.Controls.SetChildIndex(this.lblFile, 0);
            this.Controls.SetChildIndex(this.chkCreateExcelFile, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkCreateExcelFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtFileFullName;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label lblFile;
    }
}
