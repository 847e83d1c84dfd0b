using System.ComponentModel;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    partial class BusinessTypeControl
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // The shown InitializeComponent never assigns components, so it can be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbType = new ComboBox();
            this.cmbSubtype = new ComboBox();
            this.SuspendLayout();
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(0, 0);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(121, 21);
            this.cmbType.TabIndex = 0;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // cmbSubtype
            // 
            this.cmbSubtype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSubtype.FormattingEnabled = true;
            this.cmbSubtype.Location = new System.Drawing.Point(144, 0);
            this.cmbSubtype.Name = "cmbSubtype";
            this.cmbSubtype.Size = new System.Drawing.Size(184, 21);
            this.cmbSubtype.TabIndex = 1;
            // 
            // BusinessTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cmbSubtype);
            this.Controls.Add(this.cmbType);
            this.MaximumSize = new System.Drawing.Size(1000, 21);
            this.MinimumSize = new System.Drawing.Size(328, 21);
            this.Name = "BusinessTypeControl";
            this.Size = new System.Drawing.Size(328, 21);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// With DropDownList on both lists, the user can only pick listed entries. The minimum
        /// width of 328 is the subtype's 144 offset plus its 184 width.
        /// </summary>
        private ComboBox cmbType;
        private ComboBox cmbSubtype;
    }
}
