namespace CALVILIO.POS.Wizard.UI.Pages.PriceList
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class PriceListPage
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
            this.txtPriceList1 = new TextBox();
            this.lblPriceList1 = new Label();
            this.txtPriceList0 = new TextBox();
            this.lblPriceList0 = new Label();
            this.chkAdditionalPriceLists = new CheckBox();
            this.lblInfo = new Label();
            this.txtPriceList3 = new TextBox();
            this.lblPriceList3 = new Label();
            this.txtPriceList2 = new TextBox();
            this.lblPriceList2 = new Label();
            this.SuspendLayout();
            // 
            // txtPriceList1
            // 
            this.txtPriceList1.Location = new System.Drawing.Point(204, 184);
            this.txtPriceList1.Name = "txtPriceList1";
            this.txtPriceList1.Size = new System.Drawing.Size(148, 20);
            this.txtPriceList1.TabIndex = 13;
            // 
            // lblPriceList1
            // 
            this.lblPriceList1.Location = new System.Drawing.Point(88, 188);
            this.lblPriceList1.Name = "lblPriceList1";
            this.lblPriceList1.Size = new System.Drawing.Size(97, 13);
            this.lblPriceList1.TabIndex = 19;
            this.lblPriceList1.Text = "Tarifa:";
            this.lblPriceList1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtPriceList0
            // 
            this.txtPriceList0.Location = new System.Drawing.Point(204, 156);
            this.txtPriceList0.Name = "txtPriceList0";
            this.txtPriceList0.Size = new System.Drawing.Size(148, 20);
            this.txtPriceList0.TabIndex = 12;
            // 
            // lblPriceList0
            // 
            this.lblPriceList0.Location = new System.Drawing.Point(88, 160);
            this.lblPriceList0.Name = "lblPriceList0";
            this.lblPriceList0.Size = new System.Drawing.Size(97, 13);
            this.lblPriceList0.TabIndex = 17;
            this.lblPriceList0.Text = "Tarifa:";
            this.lblPriceList0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkAdditionalPriceLists
            // 
            this.chkAdditionalPriceLists.AutoSize = true;
            this.chkAdditionalPriceLists.Location = new System.Drawing.Point(93, 128);
            this.chkAdditionalPriceLists.Name = "chkAdditionalPriceLists";
            this.chkAdditionalPriceLists.Size = new System.Drawing.Size(141, 17);
            this.chkAdditionalPriceLists.TabIndex = 23;
            this.chkAdditionalPriceLists.Text = "Utilizar tarifas especiales";
            this.chkAdditionalPriceLists.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(24, 72);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(444, 44);
            this.lblInfo.TabIndex = 22;
            this.lblInfo.Text = "Ágora le permitirá establecer un precio diferente por cada centro de venta que ex" +
                "ista. Además, puede crear tarifas especiales para aplicar durante el fin de sema" +
                "na, fiestas, hora feliz, etc.";
            // 
            // txtPriceList3
            // 
            this.txtPriceList3.Location = new System.Drawing.Point(204, 240);
            this.txtPriceList3.Name = "txtPriceList3";
            this.txtPriceList3.Size = new System.Drawing.Size(148, 20);
            this.txtPriceList3.TabIndex = 27;
            // 
            // lblPriceList3
            // 
            this.lblPriceList3.Location = new System.Drawing.Point(88, 244);
            this.lblPriceList3.Name = "lblPriceList3";
            this.lblPriceList3.Size = new System.Drawing.Size(97, 13);
            this.lblPriceList3.TabIndex = 29;
            this.lblPriceList3.Text = "Tarifa:";
            this.lblPriceList3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtPriceList2
            // 
            this.txtPriceList2.Location = new System.Drawing.Point(204, 212);
            this.txtPriceList2.Name = "txtPriceList2";
            this.txtPriceList2.Size = new System.Drawing.Size(148, 20);
            this.txtPriceList2.TabIndex = 26;
            // 
            // lblPriceList2
            // 
            this.lblPriceList2.Location = new System.Drawing.Point(88, 216);
            this.lblPriceList2.Name = "lblPriceList2";
            this.lblPriceList2.Size = new System.Drawing.Size(97, 13);
            this.lblPriceList2.TabIndex = 28;
            this.lblPriceList2.Text = "Tarifa:";
            this.lblPriceList2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PriceListPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Crear tarifas especiales";
            this.Controls.Add(this.txtPriceList3);
            this.Controls.Add(this.lblPriceList3);
            this.Controls.Add(this.txtPriceList2);
            this.Controls.Add(this.lblPriceList2);
            this.Controls.Add(this.chkAdditionalPriceLists);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPriceList1);
            this.Controls.Add(this.lblPriceList1);
            this.Controls.Add(this.txtPriceList0);
            this.Controls.Add(this.lblPriceList0);
            this.Name = "PriceListPage";
            this.Preface = "Introduzca las tarifas especiales que desea crear en Ágora";
            this.Controls.SetChildIndex(this.lblPriceList0, 0);
            this.Controls.SetChildIndex(this.txtPriceList0, 0);
            this.Controls.SetChildIndex(this.lblPriceList1, 0);
            this.Controls.SetChildIndex(this.txtPriceList1, 0);
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.chkAdditionalPriceLists, 0);
            this.Controls.SetChildIndex(this.lblPriceList2, 0);
            this.Controls.SetChildIndex(this.txtPriceList2, 0);
            this.Controls.SetChildIndex(this.lblPriceList3, 0);
            this.Controls.SetChildIndex(this.txtPriceList3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TextBox txtPriceList0;

        private Label lblPriceList0;

        private TextBox txtPriceList1;

        private Label lblPriceList1;

        private CheckBox chkAdditionalPriceLists;

        private Label lblInfo;

        private TextBox txtPriceList3;

        private Label lblPriceList3;

        private TextBox txtPriceList2;

        private Label lblPriceList2;

    }
}
