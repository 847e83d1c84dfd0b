using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.PosConfiguration.Properties;

namespace CALVILIO.POS.PosConfiguration.ExitPassword {
    partial class ConfigureExitPasswordView {

        System.ComponentModel.IContainer components;
        Button btnKeyboard;
        Button btnCancel;
        Button btnOk;
        GroupBox grpSecurity;
        Label lblPassword;
        TextBox txtPassword;
        TextBox txtConfirmPassword;
        Label lblConfirmPassword;
        Label lblInvalidPassword;
        Label lblCurrentPassword;
        TextBox txtCurrentPassword;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            this.btnKeyboard = new Button();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.grpSecurity = new GroupBox();
            this.lblCurrentPassword = new Label();
            this.txtCurrentPassword = new TextBox();
            this.txtConfirmPassword = new TextBox();
            this.lblConfirmPassword = new Label();
            this.lblInvalidPassword = new Label();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.grpSecurity.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnKeyboard
            // 
            this.btnKeyboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnKeyboard.FlatStyle = FlatStyle.Flat;
            this.btnKeyboard.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnKeyboard.Image = Resources.Keyboard_32x32;
            this.btnKeyboard.Location = new Point(4, 164);
            this.btnKeyboard.Name = "btnKeyboard";
            this.btnKeyboard.Size = new Size(28, 23);
            this.btnKeyboard.TabIndex = 14;
            this.btnKeyboard.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(256, 161);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(176, 161);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // grpSecurity
            // 
            this.grpSecurity.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpSecurity.Controls.Add(this.lblCurrentPassword);
            this.grpSecurity.Controls.Add(this.txtCurrentPassword);
            this.grpSecurity.Controls.Add(this.txtConfirmPassword);
            this.grpSecurity.Controls.Add(this.lblConfirmPassword);
            this.grpSecurity.Controls.Add(this.lblInvalidPassword);
            this.grpSecurity.Controls.Add(this.lblPassword);
            this.grpSecurity.Controls.Add(this.txtPassword);
            this.grpSecurity.Location = new Point(8, 8);
            this.grpSecurity.Name = "grpSecurity";
            this.grpSecurity.Size = new Size(324, 145);
            this.grpSecurity.TabIndex = 0;
            this.grpSecurity.TabStop = false;
            this.grpSecurity.Text = "Cambiar Clave";
            // 
            // lblCurrentPassword
            // 
            this.lblCurrentPassword.Location = new Point(24, 32);
            this.lblCurrentPassword.Name = "lblCurrentPassword";
            this.lblCurrentPassword.Size = new Size(100, 16);
            this.lblCurrentPassword.TabIndex = 8;
            this.lblCurrentPassword.Text = "Clave Actual:";
            this.lblCurrentPassword.TextAlign = ContentAlignment.TopRight;
            // 
            // txtCurrentPassword
            // 
            this.txtCurrentPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtCurrentPassword.Location = new Point(128, 28);
            this.txtCurrentPassword.MaxLength = 10;
            this.txtCurrentPassword.Name = "txtCurrentPassword";
            this.txtCurrentPassword.PasswordChar = '*';
            this.txtCurrentPassword.Size = new Size(156, 20);
            this.txtCurrentPassword.TabIndex = 0;
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtConfirmPassword.Location = new Point(128, 84);
            this.txtConfirmPassword.MaxLength = 10;
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new Size(156, 20);
            this.txtConfirmPassword.TabIndex = 2;
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new Point(24, 88);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new Size(100, 16);
            this.lblConfirmPassword.TabIndex = 5;
            this.lblConfirmPassword.Text = "Confirmar Clave:";
            this.lblConfirmPassword.TextAlign = ContentAlignment.TopRight;
            // 
            // lblInvalidPassword
            // 
            this.lblInvalidPassword.ForeColor = Color.Red;
            this.lblInvalidPassword.Location = new Point(76, 112);
            this.lblInvalidPassword.Name = "lblInvalidPassword";
            this.lblInvalidPassword.Size = new Size(224, 18);
            this.lblInvalidPassword.TabIndex = 4;
            this.lblInvalidPassword.Text = "label1";
            this.lblInvalidPassword.TextAlign = ContentAlignment.MiddleLeft;
            this.lblInvalidPassword.Visible = false;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(24, 60);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(100, 16);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Nueva Clave:";
            this.lblPassword.TextAlign = ContentAlignment.TopRight;
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtPassword.Location = new Point(128, 56);
            this.txtPassword.MaxLength = 10;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(156, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // ConfigureExitPasswordView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(339, 191);
            this.Controls.Add(this.btnKeyboard);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpSecurity);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Resources.Agora;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureExitPasswordView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ágora - Cambiar Clave";
            this.TopMost = true;
            this.grpSecurity.ResumeLayout(false);
            this.grpSecurity.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
