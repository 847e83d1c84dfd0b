namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

partial class GiveChangeView {
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GiveChangeView));
		this.lblInfo = new System.Windows.Forms.Label();
		this.panel1 = new CALVILIO.UI.SkinnableControls.Panel();
		this.lbl1CentQuantity = new System.Windows.Forms.Label();
		this.btn001 = new CALVILIO.UI.SkinnableControls.Button();
		this.lbl1EuroQuantity = new System.Windows.Forms.Label();
		this.lbl50CentQuantity = new System.Windows.Forms.Label();
		this.lbl20CentQuantity = new System.Windows.Forms.Label();
		this.lbl10CentQuantity = new System.Windows.Forms.Label();
		this.lbl5CentQuantity = new System.Windows.Forms.Label();
		this.lbl2CentQuantity = new System.Windows.Forms.Label();
		this.btn1 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn050 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn002 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn020 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn005 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn010 = new CALVILIO.UI.SkinnableControls.Button();
		this.lbl200EuroQuantity = new System.Windows.Forms.Label();
		this.lbl100EuroQuantity = new System.Windows.Forms.Label();
		this.lbl50EuroQuantity = new System.Windows.Forms.Label();
		this.lbl20EuroQuantity = new System.Windows.Forms.Label();
		this.lbl10EuroQuantity = new System.Windows.Forms.Label();
		this.lbl5EuroQuantity = new System.Windows.Forms.Label();
		this.lbl2EuroQuantity = new System.Windows.Forms.Label();
		this.btn200 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn100 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn50 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn2 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn5 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn20 = new CALVILIO.UI.SkinnableControls.Button();
		this.btn10 = new CALVILIO.UI.SkinnableControls.Button();
		this.btnOK = new CALVILIO.UI.SkinnableControls.Button();
		this.btnCancel = new CALVILIO.UI.SkinnableControls.Button();
		this.lblQuantityToChange = new System.Windows.Forms.Label();
		this.lblTotal = new CALVILIO.UI.SkinnableControls.TitleLabel();
		this.lblAmount = new System.Windows.Forms.Label();
		this.btnClear = new CALVILIO.UI.SkinnableControls.Button();
		this.amountKeyPadControl = new CALVILIO.POS.ApplicationCore.UI.Controls.KeyPadControl();
		this.ntxt001 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt002 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt005 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt010 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt020 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt050 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt1 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt200 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt100 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt50 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt2 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt20 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt10 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.ntxt5 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblInfo
		// 
		this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblInfo.Location = new System.Drawing.Point(16, 132);
		this.lblInfo.Name = "lblInfo";
		this.lblInfo.Size = new System.Drawing.Size(460, 44);
		this.lblInfo.TabIndex = 3;
		this.lblInfo.Text = "Introduzca la cantidad de monedas y billetes que desea como cambio. Entre paréntesis se muestra la cantidad disponible:";
		// 
		// panel1
		// 
		this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
		this.panel1.Controls.Add(this.lbl1CentQuantity);
		this.panel1.Controls.Add(this.ntxt001);
		this.panel1.Controls.Add(this.btn001);
		this.panel1.Controls.Add(this.lbl1EuroQuantity);
		this.panel1.Controls.Add(this.lbl50CentQuantity);
		this.panel1.Controls.Add(this.lbl20CentQuantity);
		this.panel1.Controls.Add(this.lbl10CentQuantity);
		this.panel1.Controls.Add(this.lbl5CentQuantity);
		this.panel1.Controls.Add(this.lbl2CentQuantity);
		this.panel1.Controls.Add(this.ntxt002);
		this.panel1.Controls.Add(this.ntxt005);
		this.panel1.Controls.Add(this.ntxt010);
		this.panel1.Controls.Add(this.ntxt020);
		this.panel1.Controls.Add(this.ntxt050);
		this.panel1.Controls.Add(this.ntxt1);
		this.panel1.Controls.Add(this.btn1);
		this.panel1.Controls.Add(this.btn050);
		this.panel1.Controls.Add(this.btn002);
		this.panel1.Controls.Add(this.btn020);
		this.panel1.Controls.Add(this.btn005);
		this.panel1.Controls.Add(this.btn010);
		this.panel1.Controls.Add(this.lbl200EuroQuantity);
		this.panel1.Controls.Add(this.lbl100EuroQuantity);
		this.panel1.Controls.Add(this.lbl50EuroQuantity);
		this.panel1.Controls.Add(this.lbl20EuroQuantity);
		this.panel1.Controls.Add(this.lbl10EuroQuantity);
		this.panel1.Controls.Add(this.lbl5EuroQuantity);
		this.panel1.Controls.Add(this.lbl2EuroQuantity);
		this.panel1.Controls.Add(this.ntxt200);
		this.panel1.Controls.Add(this.btn200);
		this.panel1.Controls.Add(this.ntxt100);
		this.panel1.Controls.Add(this.btn100);
		this.panel1.Controls.Add(this.ntxt50);
		this.panel1.Controls.Add(this.btn50);
		this.panel1.Controls.Add(this.btn2);
		this.panel1.Controls.Add(this.btn5);
		this.panel1.Controls.Add(this.ntxt2);
		this.panel1.Controls.Add(this.ntxt20);
		this.panel1.Controls.Add(this.btn20);
		this.panel1.Controls.Add(this.ntxt10);
		this.panel1.Controls.Add(this.btn10);
		this.panel1.Controls.Add(this.ntxt5);
		this.panel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.panel1.Location = new System.Drawing.Point(16, 223);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(632, 280);
		this.panel1.TabIndex = 6;
		// 
		// lbl1CentQuantity
		// 
		this.lbl1CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl1CentQuantity.Location = new System.Drawing.Point(14, 108);
		this.lbl1CentQuantity.Name = "lbl1CentQuantity";
		this.lbl1CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl1CentQuantity.TabIndex = 61;
		// 
		// btn001
		// 
		this.btn001.AutoEllipsis = true;
		this.btn001.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn001.BackgroundImage")));
		this.btn001.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn001.FlatAppearance.BorderSize = 0;
		this.btn001.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn001.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn001.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn001.Image = null;
		this.btn001.KeepOriginalImageSize = false;
		this.btn001.Location = new System.Drawing.Point(14, 16);
		this.btn001.Name = "btn001";
		this.btn001.Size = new System.Drawing.Size(80, 86);
		this.btn001.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn001.TabIndex = 59;
		this.btn001.Text = "1 ct.";
		this.btn001.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn001.UseVisualStyleBackColor = true;
		// 
		// lbl1EuroQuantity
		// 
		this.lbl1EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl1EuroQuantity.Location = new System.Drawing.Point(542, 108);
		this.lbl1EuroQuantity.Name = "lbl1EuroQuantity";
		this.lbl1EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl1EuroQuantity.TabIndex = 58;
		// 
		// lbl50CentQuantity
		// 
		this.lbl50CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl50CentQuantity.Location = new System.Drawing.Point(454, 108);
		this.lbl50CentQuantity.Name = "lbl50CentQuantity";
		this.lbl50CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl50CentQuantity.TabIndex = 57;
		// 
		// lbl20CentQuantity
		// 
		this.lbl20CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl20CentQuantity.Location = new System.Drawing.Point(366, 108);
		this.lbl20CentQuantity.Name = "lbl20CentQuantity";
		this.lbl20CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl20CentQuantity.TabIndex = 56;
		// 
		// lbl10CentQuantity
		// 
		this.lbl10CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl10CentQuantity.Location = new System.Drawing.Point(278, 108);
		this.lbl10CentQuantity.Name = "lbl10CentQuantity";
		this.lbl10CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl10CentQuantity.TabIndex = 55;
		// 
		// lbl5CentQuantity
		// 
		this.lbl5CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl5CentQuantity.Location = new System.Drawing.Point(190, 108);
		this.lbl5CentQuantity.Name = "lbl5CentQuantity";
		this.lbl5CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl5CentQuantity.TabIndex = 54;
		// 
		// lbl2CentQuantity
		// 
		this.lbl2CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl2CentQuantity.Location = new System.Drawing.Point(102, 108);
		this.lbl2CentQuantity.Name = "lbl2CentQuantity";
		this.lbl2CentQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl2CentQuantity.TabIndex = 49;
		// 
		// btn1
		// 
		this.btn1.AutoEllipsis = true;
		this.btn1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn1.BackgroundImage")));
		this.btn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn1.FlatAppearance.BorderSize = 0;
		this.btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn1.Image = null;
		this.btn1.KeepOriginalImageSize = false;
		this.btn1.Location = new System.Drawing.Point(542, 16);
		this.btn1.Name = "btn1";
		this.btn1.Size = new System.Drawing.Size(80, 86);
		this.btn1.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn1.TabIndex = 52;
		this.btn1.Text = "1 €";
		this.btn1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn1.UseVisualStyleBackColor = true;
		// 
		// btn050
		// 
		this.btn050.AutoEllipsis = true;
		this.btn050.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn050.BackgroundImage")));
		this.btn050.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn050.FlatAppearance.BorderSize = 0;
		this.btn050.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn050.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn050.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn050.Image = null;
		this.btn050.KeepOriginalImageSize = false;
		this.btn050.Location = new System.Drawing.Point(454, 16);
		this.btn050.Name = "btn050";
		this.btn050.Size = new System.Drawing.Size(80, 86);
		this.btn050.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn050.TabIndex = 50;
		this.btn050.Text = "50 cts.";
		this.btn050.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn050.UseVisualStyleBackColor = true;
		// 
		// btn002
		// 
		this.btn002.AutoEllipsis = true;
		this.btn002.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn002.BackgroundImage")));
		this.btn002.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn002.FlatAppearance.BorderSize = 0;
		this.btn002.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn002.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn002.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn002.Image = null;
		this.btn002.KeepOriginalImageSize = false;
		this.btn002.Location = new System.Drawing.Point(102, 16);
		this.btn002.Name = "btn002";
		this.btn002.Size = new System.Drawing.Size(80, 86);
		this.btn002.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn002.TabIndex = 41;
		this.btn002.Text = "2 cts.";
		this.btn002.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn002.UseVisualStyleBackColor = true;
		// 
		// btn020
		// 
		this.btn020.AutoEllipsis = true;
		this.btn020.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn020.BackgroundImage")));
		this.btn020.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn020.FlatAppearance.BorderSize = 0;
		this.btn020.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn020.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn020.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn020.Image = null;
		this.btn020.KeepOriginalImageSize = false;
		this.btn020.Location = new System.Drawing.Point(366, 16);
		this.btn020.Name = "btn020";
		this.btn020.Size = new System.Drawing.Size(80, 86);
		this.btn020.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn020.TabIndex = 47;
		this.btn020.Text = "20 cts.";
		this.btn020.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn020.UseVisualStyleBackColor = true;
		// 
		// btn005
		// 
		this.btn005.AutoEllipsis = true;
		this.btn005.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn005.BackgroundImage")));
		this.btn005.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn005.FlatAppearance.BorderSize = 0;
		this.btn005.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn005.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn005.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn005.Image = null;
		this.btn005.KeepOriginalImageSize = false;
		this.btn005.Location = new System.Drawing.Point(190, 16);
		this.btn005.Name = "btn005";
		this.btn005.Size = new System.Drawing.Size(80, 86);
		this.btn005.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn005.TabIndex = 43;
		this.btn005.Text = "5 cts.";
		this.btn005.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn005.UseVisualStyleBackColor = true;
		// 
		// btn010
		// 
		this.btn010.AutoEllipsis = true;
		this.btn010.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn010.BackgroundImage")));
		this.btn010.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn010.FlatAppearance.BorderSize = 0;
		this.btn010.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn010.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn010.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn010.Image = null;
		this.btn010.KeepOriginalImageSize = false;
		this.btn010.Location = new System.Drawing.Point(278, 16);
		this.btn010.Name = "btn010";
		this.btn010.Size = new System.Drawing.Size(80, 86);
		this.btn010.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn010.TabIndex = 45;
		this.btn010.Text = "10 cts.";
		this.btn010.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn010.UseVisualStyleBackColor = true;
		// 
		// lbl200EuroQuantity
		// 
		this.lbl200EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl200EuroQuantity.Location = new System.Drawing.Point(540, 244);
		this.lbl200EuroQuantity.Name = "lbl200EuroQuantity";
		this.lbl200EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl200EuroQuantity.TabIndex = 37;
		// 
		// lbl100EuroQuantity
		// 
		this.lbl100EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl100EuroQuantity.Location = new System.Drawing.Point(452, 244);
		this.lbl100EuroQuantity.Name = "lbl100EuroQuantity";
		this.lbl100EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl100EuroQuantity.TabIndex = 36;
		// 
		// lbl50EuroQuantity
		// 
		this.lbl50EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl50EuroQuantity.Location = new System.Drawing.Point(364, 244);
		this.lbl50EuroQuantity.Name = "lbl50EuroQuantity";
		this.lbl50EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl50EuroQuantity.TabIndex = 35;
		// 
		// lbl20EuroQuantity
		// 
		this.lbl20EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl20EuroQuantity.Location = new System.Drawing.Point(276, 244);
		this.lbl20EuroQuantity.Name = "lbl20EuroQuantity";
		this.lbl20EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl20EuroQuantity.TabIndex = 34;
		// 
		// lbl10EuroQuantity
		// 
		this.lbl10EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl10EuroQuantity.Location = new System.Drawing.Point(188, 244);
		this.lbl10EuroQuantity.Name = "lbl10EuroQuantity";
		this.lbl10EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl10EuroQuantity.TabIndex = 33;
		// 
		// lbl5EuroQuantity
		// 
		this.lbl5EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl5EuroQuantity.Location = new System.Drawing.Point(100, 244);
		this.lbl5EuroQuantity.Name = "lbl5EuroQuantity";
		this.lbl5EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl5EuroQuantity.TabIndex = 32;
		// 
		// lbl2EuroQuantity
		// 
		this.lbl2EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl2EuroQuantity.Location = new System.Drawing.Point(12, 244);
		this.lbl2EuroQuantity.Name = "lbl2EuroQuantity";
		this.lbl2EuroQuantity.Size = new System.Drawing.Size(44, 28);
		this.lbl2EuroQuantity.TabIndex = 31;
		// 
		// btn200
		// 
		this.btn200.AutoEllipsis = true;
		this.btn200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn200.BackgroundImage")));
		this.btn200.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn200.FlatAppearance.BorderSize = 0;
		this.btn200.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn200.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn200.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn200.Image = null;
		this.btn200.KeepOriginalImageSize = false;
		this.btn200.Location = new System.Drawing.Point(540, 152);
		this.btn200.Name = "btn200";
		this.btn200.Size = new System.Drawing.Size(80, 86);
		this.btn200.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn200.TabIndex = 25;
		this.btn200.Text = "200 €";
		this.btn200.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn200.UseVisualStyleBackColor = true;
		// 
		// btn100
		// 
		this.btn100.AutoEllipsis = true;
		this.btn100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn100.BackgroundImage")));
		this.btn100.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn100.FlatAppearance.BorderSize = 0;
		this.btn100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn100.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn100.Image = null;
		this.btn100.KeepOriginalImageSize = false;
		this.btn100.Location = new System.Drawing.Point(452, 152);
		this.btn100.Name = "btn100";
		this.btn100.Size = new System.Drawing.Size(80, 86);
		this.btn100.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn100.TabIndex = 23;
		this.btn100.Text = "100 €";
		this.btn100.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn100.UseVisualStyleBackColor = true;
		// 
		// btn50
		// 
		this.btn50.AutoEllipsis = true;
		this.btn50.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn50.BackgroundImage")));
		this.btn50.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn50.FlatAppearance.BorderSize = 0;
		this.btn50.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn50.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn50.Image = null;
		this.btn50.KeepOriginalImageSize = false;
		this.btn50.Location = new System.Drawing.Point(364, 152);
		this.btn50.Name = "btn50";
		this.btn50.Size = new System.Drawing.Size(80, 86);
		this.btn50.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn50.TabIndex = 21;
		this.btn50.Text = "50 €";
		this.btn50.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn50.UseVisualStyleBackColor = true;
		// 
		// btn2
		// 
		this.btn2.AutoEllipsis = true;
		this.btn2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn2.BackgroundImage")));
		this.btn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn2.FlatAppearance.BorderSize = 0;
		this.btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn2.Image = null;
		this.btn2.KeepOriginalImageSize = false;
		this.btn2.Location = new System.Drawing.Point(12, 152);
		this.btn2.Name = "btn2";
		this.btn2.Size = new System.Drawing.Size(80, 86);
		this.btn2.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn2.TabIndex = 13;
		this.btn2.Text = "2 €";
		this.btn2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn2.UseVisualStyleBackColor = true;
		// 
		// btn5
		// 
		this.btn5.AutoEllipsis = true;
		this.btn5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn5.BackgroundImage")));
		this.btn5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn5.FlatAppearance.BorderSize = 0;
		this.btn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn5.Image = null;
		this.btn5.KeepOriginalImageSize = false;
		this.btn5.Location = new System.Drawing.Point(100, 152);
		this.btn5.Name = "btn5";
		this.btn5.Size = new System.Drawing.Size(80, 86);
		this.btn5.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn5.TabIndex = 15;
		this.btn5.Text = "5 €";
		this.btn5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn5.UseVisualStyleBackColor = true;
		// 
		// btn20
		// 
		this.btn20.AutoEllipsis = true;
		this.btn20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn20.BackgroundImage")));
		this.btn20.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn20.FlatAppearance.BorderSize = 0;
		this.btn20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn20.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn20.Image = null;
		this.btn20.KeepOriginalImageSize = false;
		this.btn20.Location = new System.Drawing.Point(276, 152);
		this.btn20.Name = "btn20";
		this.btn20.Size = new System.Drawing.Size(80, 86);
		this.btn20.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn20.TabIndex = 19;
		this.btn20.Text = "20 €";
		this.btn20.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn20.UseVisualStyleBackColor = true;
		// 
		// btn10
		// 
		this.btn10.AutoEllipsis = true;
		this.btn10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn10.BackgroundImage")));
		this.btn10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btn10.FlatAppearance.BorderSize = 0;
		this.btn10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btn10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btn10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btn10.Image = null;
		this.btn10.KeepOriginalImageSize = false;
		this.btn10.Location = new System.Drawing.Point(188, 152);
		this.btn10.Name = "btn10";
		this.btn10.Size = new System.Drawing.Size(80, 86);
		this.btn10.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Transparent;
		this.btn10.TabIndex = 17;
		this.btn10.Text = "10 €";
		this.btn10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.btn10.UseVisualStyleBackColor = true;
		// 
		// btnOK
		// 
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnOK.AutoEllipsis = true;
		this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
		this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btnOK.FlatAppearance.BorderSize = 0;
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btnOK.Image = null;
		this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnOK.KeepOriginalImageSize = false;
		this.btnOK.Location = new System.Drawing.Point(665, 510);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(116, 40);
		this.btnOK.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Secondary;
		this.btnOK.TabIndex = 7;
		this.btnOK.Text = "Aceptar";
		this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.btnOK.UseVisualStyleBackColor = true;
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnCancel.AutoEllipsis = true;
		this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
		this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btnCancel.FlatAppearance.BorderSize = 0;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btnCancel.Image = null;
		this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnCancel.KeepOriginalImageSize = false;
		this.btnCancel.Location = new System.Drawing.Point(789, 510);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(116, 40);
		this.btnCancel.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Secondary;
		this.btnCancel.TabIndex = 8;
		this.btnCancel.Text = "Cancelar";
		this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// lblQuantityToChange
		// 
		this.lblQuantityToChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblQuantityToChange.Location = new System.Drawing.Point(16, 84);
		this.lblQuantityToChange.Name = "lblQuantityToChange";
		this.lblQuantityToChange.Size = new System.Drawing.Size(264, 28);
		this.lblQuantityToChange.TabIndex = 0;
		this.lblQuantityToChange.Text = "Cantidad que se va a cambiar:\r\n";
		// 
		// lblTotal
		// 
		this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(94)))));
		this.lblTotal.Location = new System.Drawing.Point(160, 180);
		this.lblTotal.Name = "lblTotal";
		this.lblTotal.Size = new System.Drawing.Size(120, 36);
		this.lblTotal.TabIndex = 4;
		this.lblTotal.Text = "titleLabel1";
		this.lblTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// lblAmount
		// 
		this.lblAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblAmount.Location = new System.Drawing.Point(288, 80);
		this.lblAmount.Name = "lblAmount";
		this.lblAmount.Size = new System.Drawing.Size(184, 32);
		this.lblAmount.TabIndex = 2;
		this.lblAmount.Text = "€";
		// 
		// btnClear
		// 
		this.btnClear.AutoEllipsis = true;
		this.btnClear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClear.BackgroundImage")));
		this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btnClear.FlatAppearance.BorderSize = 0;
		this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.btnClear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
		this.btnClear.Image = null;
		this.btnClear.KeepOriginalImageSize = false;
		this.btnClear.Location = new System.Drawing.Point(300, 184);
		this.btnClear.Name = "btnClear";
		this.btnClear.Size = new System.Drawing.Size(28, 27);
		this.btnClear.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Danger;
		this.btnClear.TabIndex = 5;
		this.btnClear.UseVisualStyleBackColor = true;
		// 
		// amountKeyPadControl
		// 
		this.amountKeyPadControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
		this.amountKeyPadControl.BackColor = System.Drawing.Color.Transparent;
		this.amountKeyPadControl.Location = new System.Drawing.Point(674, 232);
		this.amountKeyPadControl.Margin = new System.Windows.Forms.Padding(4);
		this.amountKeyPadControl.Name = "amountKeyPadControl";
		this.amountKeyPadControl.Size = new System.Drawing.Size(224, 261);
		this.amountKeyPadControl.TabIndex = 10;
		// 
		// ntxt001
		// 
		this.ntxt001.AllowDecimal = false;
		this.ntxt001.AllowNegative = false;
		this.ntxt001.BackColor = System.Drawing.Color.White;
		this.ntxt001.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt001.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt001.Location = new System.Drawing.Point(62, 108);
		this.ntxt001.MaxLength = 10;
		this.ntxt001.Name = "ntxt001";
		this.ntxt001.Size = new System.Drawing.Size(32, 26);
		this.ntxt001.TabIndex = 60;
		// 
		// ntxt002
		// 
		this.ntxt002.AllowDecimal = false;
		this.ntxt002.AllowNegative = false;
		this.ntxt002.BackColor = System.Drawing.Color.White;
		this.ntxt002.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt002.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt002.Location = new System.Drawing.Point(150, 108);
		this.ntxt002.MaxLength = 10;
		this.ntxt002.Name = "ntxt002";
		this.ntxt002.Size = new System.Drawing.Size(32, 26);
		this.ntxt002.TabIndex = 42;
		// 
		// ntxt005
		// 
		this.ntxt005.AllowDecimal = false;
		this.ntxt005.AllowNegative = false;
		this.ntxt005.BackColor = System.Drawing.Color.White;
		this.ntxt005.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt005.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt005.Location = new System.Drawing.Point(238, 108);
		this.ntxt005.MaxLength = 10;
		this.ntxt005.Name = "ntxt005";
		this.ntxt005.Size = new System.Drawing.Size(32, 26);
		this.ntxt005.TabIndex = 44;
		// 
		// ntxt010
		// 
		this.ntxt010.AllowDecimal = false;
		this.ntxt010.AllowNegative = false;
		this.ntxt010.BackColor = System.Drawing.Color.White;
		this.ntxt010.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt010.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt010.Location = new System.Drawing.Point(326, 108);
		this.ntxt010.MaxLength = 10;
		this.ntxt010.Name = "ntxt010";
		this.ntxt010.Size = new System.Drawing.Size(32, 26);
		this.ntxt010.TabIndex = 46;
		// 
		// ntxt020
		// 
		this.ntxt020.AllowDecimal = false;
		this.ntxt020.AllowNegative = false;
		this.ntxt020.BackColor = System.Drawing.Color.White;
		this.ntxt020.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt020.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt020.Location = new System.Drawing.Point(414, 108);
		this.ntxt020.MaxLength = 10;
		this.ntxt020.Name = "ntxt020";
		this.ntxt020.Size = new System.Drawing.Size(32, 26);
		this.ntxt020.TabIndex = 48;
		// 
		// ntxt050
		// 
		this.ntxt050.AllowDecimal = false;
		this.ntxt050.AllowNegative = false;
		this.ntxt050.BackColor = System.Drawing.Color.White;
		this.ntxt050.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt050.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt050.Location = new System.Drawing.Point(502, 108);
		this.ntxt050.MaxLength = 10;
		this.ntxt050.Name = "ntxt050";
		this.ntxt050.Size = new System.Drawing.Size(32, 26);
		this.ntxt050.TabIndex = 51;
		// 
		// ntxt1
		// 
		this.ntxt1.AllowDecimal = false;
		this.ntxt1.AllowNegative = false;
		this.ntxt1.BackColor = System.Drawing.Color.White;
		this.ntxt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt1.Location = new System.Drawing.Point(590, 108);
		this.ntxt1.MaxLength = 10;
		this.ntxt1.Name = "ntxt1";
		this.ntxt1.Size = new System.Drawing.Size(32, 26);
		this.ntxt1.TabIndex = 53;
		// 
		// ntxt200
		// 
		this.ntxt200.AllowDecimal = false;
		this.ntxt200.AllowNegative = false;
		this.ntxt200.BackColor = System.Drawing.Color.White;
		this.ntxt200.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt200.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt200.Location = new System.Drawing.Point(588, 244);
		this.ntxt200.MaxLength = 10;
		this.ntxt200.Name = "ntxt200";
		this.ntxt200.Size = new System.Drawing.Size(32, 26);
		this.ntxt200.TabIndex = 0;
		// 
		// ntxt100
		// 
		this.ntxt100.AllowDecimal = false;
		this.ntxt100.AllowNegative = false;
		this.ntxt100.BackColor = System.Drawing.Color.White;
		this.ntxt100.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt100.Location = new System.Drawing.Point(500, 244);
		this.ntxt100.MaxLength = 10;
		this.ntxt100.Name = "ntxt100";
		this.ntxt100.Size = new System.Drawing.Size(32, 26);
		this.ntxt100.TabIndex = 24;
		// 
		// ntxt50
		// 
		this.ntxt50.AllowDecimal = false;
		this.ntxt50.AllowNegative = false;
		this.ntxt50.BackColor = System.Drawing.Color.White;
		this.ntxt50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt50.Location = new System.Drawing.Point(412, 244);
		this.ntxt50.MaxLength = 10;
		this.ntxt50.Name = "ntxt50";
		this.ntxt50.Size = new System.Drawing.Size(32, 26);
		this.ntxt50.TabIndex = 22;
		// 
		// ntxt2
		// 
		this.ntxt2.AllowDecimal = false;
		this.ntxt2.AllowNegative = false;
		this.ntxt2.BackColor = System.Drawing.Color.White;
		this.ntxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt2.Location = new System.Drawing.Point(60, 244);
		this.ntxt2.MaxLength = 10;
		this.ntxt2.Name = "ntxt2";
		this.ntxt2.Size = new System.Drawing.Size(32, 26);
		this.ntxt2.TabIndex = 14;
		// 
		// ntxt20
		// 
		this.ntxt20.AllowDecimal = false;
		this.ntxt20.AllowNegative = false;
		this.ntxt20.BackColor = System.Drawing.Color.White;
		this.ntxt20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt20.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt20.Location = new System.Drawing.Point(324, 244);
		this.ntxt20.MaxLength = 10;
		this.ntxt20.Name = "ntxt20";
		this.ntxt20.Size = new System.Drawing.Size(32, 26);
		this.ntxt20.TabIndex = 20;
		// 
		// ntxt10
		// 
		this.ntxt10.AllowDecimal = false;
		this.ntxt10.AllowNegative = false;
		this.ntxt10.BackColor = System.Drawing.Color.White;
		this.ntxt10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt10.Location = new System.Drawing.Point(236, 244);
		this.ntxt10.MaxLength = 10;
		this.ntxt10.Name = "ntxt10";
		this.ntxt10.Size = new System.Drawing.Size(32, 26);
		this.ntxt10.TabIndex = 18;
		// 
		// ntxt5
		// 
		this.ntxt5.AllowDecimal = false;
		this.ntxt5.AllowNegative = false;
		this.ntxt5.BackColor = System.Drawing.Color.White;
		this.ntxt5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ntxt5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.ntxt5.Location = new System.Drawing.Point(148, 244);
		this.ntxt5.MaxLength = 10;
		this.ntxt5.Name = "ntxt5";
		this.ntxt5.Size = new System.Drawing.Size(32, 26);
		this.ntxt5.TabIndex = 16;
		// 
		// GiveChangeView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(919, 563);
		this.Controls.Add(this.amountKeyPadControl);
		this.Controls.Add(this.btnClear);
		this.Controls.Add(this.lblAmount);
		this.Controls.Add(this.lblTotal);
		this.Controls.Add(this.lblQuantityToChange);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.lblInfo);
		this.Name = "GiveChangeView";
		this.Text = "Cambio";
		this.TopMost = true;
		this.Controls.SetChildIndex(this.lblInfo, 0);
		this.Controls.SetChildIndex(this.panel1, 0);
		this.Controls.SetChildIndex(this.btnCancel, 0);
		this.Controls.SetChildIndex(this.btnOK, 0);
		this.Controls.SetChildIndex(this.lblQuantityToChange, 0);
		this.Controls.SetChildIndex(this.lblTotal, 0);
		this.Controls.SetChildIndex(this.lblAmount, 0);
		this.Controls.SetChildIndex(this.btnClear, 0);
		this.Controls.SetChildIndex(this.amountKeyPadControl, 0);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.Label lblInfo;
	private CALVILIO.UI.SkinnableControls.Panel panel1;
	private CALVILIO.UI.SkinnableControls.Button btn2;
	private CALVILIO.UI.SkinnableControls.Button btn5;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt2;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt20;
	private CALVILIO.UI.SkinnableControls.Button btn20;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt10;
	private CALVILIO.UI.SkinnableControls.Button btn10;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt5;
	private CALVILIO.UI.SkinnableControls.Button btnOK;
	private CALVILIO.UI.SkinnableControls.Button btnCancel;
	private System.Windows.Forms.Label lblQuantityToChange;
	private CALVILIO.UI.SkinnableControls.TitleLabel lblTotal;
	private System.Windows.Forms.Label lblAmount;
	private CALVILIO.UI.SkinnableControls.Button btnClear;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt100;
	private CALVILIO.UI.SkinnableControls.Button btn100;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt50;
	private CALVILIO.UI.SkinnableControls.Button btn50;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt200;
	private CALVILIO.UI.SkinnableControls.Button btn200;
	private System.Windows.Forms.Label lbl200EuroQuantity;
	private System.Windows.Forms.Label lbl100EuroQuantity;
	private System.Windows.Forms.Label lbl50EuroQuantity;
	private System.Windows.Forms.Label lbl20EuroQuantity;
	private System.Windows.Forms.Label lbl10EuroQuantity;
	private System.Windows.Forms.Label lbl5EuroQuantity;
	private System.Windows.Forms.Label lbl2EuroQuantity;
	private CALVILIO.POS.ApplicationCore.UI.Controls.KeyPadControl amountKeyPadControl;
	private System.Windows.Forms.Label lbl1CentQuantity;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt001;
	private CALVILIO.UI.SkinnableControls.Button btn001;
	private System.Windows.Forms.Label lbl1EuroQuantity;
	private System.Windows.Forms.Label lbl50CentQuantity;
	private System.Windows.Forms.Label lbl20CentQuantity;
	private System.Windows.Forms.Label lbl10CentQuantity;
	private System.Windows.Forms.Label lbl5CentQuantity;
	private System.Windows.Forms.Label lbl2CentQuantity;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt002;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt005;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt010;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt020;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt050;
	private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt1;
	private CALVILIO.UI.SkinnableControls.Button btn1;
	private CALVILIO.UI.SkinnableControls.Button btn050;
	private CALVILIO.UI.SkinnableControls.Button btn002;
	private CALVILIO.UI.SkinnableControls.Button btn020;
	private CALVILIO.UI.SkinnableControls.Button btn005;
	private CALVILIO.UI.SkinnableControls.Button btn010;
}
