using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    partial class SelectSkinConfigurationDialog
    {
        private System.ComponentModel.IContainer components;
        private GroupBox grpSelectSkin;
        private Label lblSelectSkin;
        private PictureBox pctBoxSkin;
        private Button btnCancel;
        private Button btnSelect;
        private ComboBox cmbSkins;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpSelectSkin = new GroupBox();
            this.cmbSkins = new ComboBox();
            this.lblSelectSkin = new Label();
            this.pctBoxSkin = new PictureBox();
            this.btnCancel = new Button();
            this.btnSelect = new Button();
            this.grpSelectSkin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxSkin)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSelectSkin
            // 
            this.grpSelectSkin.Controls.Add(this.cmbSkins);
            this.grpSelectSkin.Controls.Add(this.lblSelectSkin);
            this.grpSelectSkin.Controls.Add(this.pctBoxSkin);
            this.grpSelectSkin.Location = new Point(4, 4);
            this.grpSelectSkin.Name = "grpSelectSkin";
            this.grpSelectSkin.Size = new Size(408, 348);
            this.grpSelectSkin.TabIndex = 0;
            this.grpSelectSkin.TabStop = false;
            this.grpSelectSkin.Text = "Aspecto Gráfico";
            // 
            // cmbSkins
            // 
            this.cmbSkins.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSkins.FormattingEnabled = true;
            this.cmbSkins.Location = new Point(220, 20);
            this.cmbSkins.Name = "cmbSkins";
            this.cmbSkins.Size = new Size(176, 21);
            this.cmbSkins.TabIndex = 2;
            // 
            // lblSelectSkin
            // 
            this.lblSelectSkin.Location = new Point(8, 24);
            this.lblSelectSkin.Name = "lblSelectSkin";
            this.lblSelectSkin.Size = new Size(207, 13);
            this.lblSelectSkin.TabIndex = 1;
            this.lblSelectSkin.Text = "Seleccione el aspecto gráfico de Ágora: ";
            this.lblSelectSkin.TextAlign = ContentAlignment.TopRight;
            // 
            // pctBoxSkin
            // 
            this.pctBoxSkin.BorderStyle = BorderStyle.FixedSingle;
            this.pctBoxSkin.Location = new Point(12, 52);
            this.pctBoxSkin.Name = "pctBoxSkin";
            this.pctBoxSkin.Size = new Size(384, 288);
            this.pctBoxSkin.TabIndex = 0;
            this.pctBoxSkin.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(332, 360);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSelect
            // 
            this.btnSelect.FlatStyle = FlatStyle.Flat;
            this.btnSelect.Location = new Point(252, 360);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(75, 23);
            this.btnSelect.TabIndex = 8;
            this.btnSelect.Text = "Aceptar";
            this.btnSelect.UseVisualStyleBackColor = true;
            // 
            // SelectSkinConfigurationDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(416, 386);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.grpSelectSkin);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSkinConfigurationDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Aspecto Gráfico";
            this.grpSelectSkin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxSkin)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
