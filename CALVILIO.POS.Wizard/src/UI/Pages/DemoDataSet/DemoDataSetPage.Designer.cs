namespace CALVILIO.POS.Wizard.UI.Pages.DemoDataSet
{
    partial class DemoDataSetPage
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblDataSet = new System.Windows.Forms.Label();
            this.cmbData = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(456, 32);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Puede seleccionar datos de ejemplo de distintos sectores. Estos datos incluyen fa" +
                "milias, productos, precios, etc.\r\n\r\n";
            // 
            // lblDataSet
            // 
            this.lblDataSet.Location = new System.Drawing.Point(92, 150);
            this.lblDataSet.Name = "lblDataSet";
            this.lblDataSet.Size = new System.Drawing.Size(109, 13);
            this.lblDataSet.TabIndex = 32;
            this.lblDataSet.Text = "Datos:";
            this.lblDataSet.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbData
            // 
            this.cmbData.FormattingEnabled = true;
            this.cmbData.Location = new System.Drawing.Point(209, 146);
            this.cmbData.Name = "cmbData";
            this.cmbData.Size = new System.Drawing.Size(121, 21);
            this.cmbData.TabIndex = 31;
            // 
            // DemoDataSetPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Seleccionar Datos de Ejemplo";
            this.Controls.Add(this.lblDataSet);
            this.Controls.Add(this.cmbData);
            this.Controls.Add(this.lblInfo);
            this.Name = "DemoDataSetPage";
            this.Preface = "Seleccione el tipo de datos de ejemplo";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.cmbData, 0);
            this.Controls.SetChildIndex(this.lblDataSet, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblDataSet;
        private System.Windows.Forms.ComboBox cmbData;
    }
}
