namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    partial class AddChangeView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Releases all resources used by the control.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblIntroducedAmount = new System.Windows.Forms.Label();
            lblInfo = new System.Windows.Forms.Label();
            btnCancel = new CALVILIO.UI.SkinnableControls.Button();
            btnOk = new CALVILIO.UI.SkinnableControls.Button();
            lblIntroducedLbl = new CALVILIO.UI.SkinnableControls.TitleLabel();
            SuspendLayout();
            // 
            // lblIntroducedAmount
            // 
            lblIntroducedAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblIntroducedAmount.Location = new System.Drawing.Point(248, 128);
            lblIntroducedAmount.Name = "lblIntroducedAmount";
            lblIntroducedAmount.Size = new System.Drawing.Size(128, 28);
            lblIntroducedAmount.TabIndex = 7;
            lblIntroducedAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblInfo
            // 
            lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblInfo.Location = new System.Drawing.Point(12, 84);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new System.Drawing.Size(468, 32);
            lblInfo.TabIndex = 5;
            lblInfo.Text = "Introduzca el dinero que desea añadir como cambio y pulse [Aceptar].";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.AutoEllipsis = true;
            btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            btnCancel.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            btnCancel.Image = null;
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(348, 174);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(116, 40);
            btnCancel.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Skeleton;
            btnCancel.TabIndex = 20;
            btnCancel.Text = "Cancelar";
            btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOk
            // 
            btnOk.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btnOk.AutoEllipsis = true;
            btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnOk.FlatAppearance.BorderSize = 0;
            btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            btnOk.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            btnOk.Image = null;
            btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnOk.Location = new System.Drawing.Point(220, 174);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(116, 40);
            btnOk.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Skeleton;
            btnOk.TabIndex = 19;
            btnOk.Text = "Aceptar";
            btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // lblIntroducedLbl
            // 
            lblIntroducedLbl.AutoEllipsis = true;
            lblIntroducedLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblIntroducedLbl.ForeColor = System.Drawing.Color.FromArgb(0, 0, 139);
            lblIntroducedLbl.Location = new System.Drawing.Point(116, 128);
            lblIntroducedLbl.Name = "lblIntroducedLbl";
            lblIntroducedLbl.Size = new System.Drawing.Size(120, 28);
            lblIntroducedLbl.TabIndex = 52;
            lblIntroducedLbl.Text = "Introducido:";
            lblIntroducedLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AddChangeView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            ClientSize = new System.Drawing.Size(485, 225);
            Controls.Add(lblIntroducedLbl);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(lblIntroducedAmount);
            Controls.Add(lblInfo);
            Name = "AddChangeView";
            ShowInTaskbar = false;
            TopMost = true;
            Controls.SetChildIndex(lblInfo, 0);
            Controls.SetChildIndex(lblIntroducedAmount, 0);
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(lblIntroducedLbl, 0);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblIntroducedAmount;
        private CALVILIO.UI.SkinnableControls.Button btnCancel;
        private CALVILIO.UI.SkinnableControls.Button btnOk;
        private CALVILIO.UI.SkinnableControls.TitleLabel lblIntroducedLbl;
    }
}
