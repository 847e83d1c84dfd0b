namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    partial class WarningView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Releases all resources used by the control.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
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
            lblMessage = new System.Windows.Forms.Label();
            btnClose = new CALVILIO.UI.SkinnableControls.Button();
            SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblMessage.Location = new System.Drawing.Point(20, 84);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(424, 149);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "lblMessage";
            // 
            // btnClose
            // 
            btnClose.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btnClose.AutoEllipsis = true;
            btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            btnClose.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            btnClose.Image = null;
            btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnClose.Location = new System.Drawing.Point(173, 252);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(116, 40);
            btnClose.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Skeleton;
            btnClose.TabIndex = 19;
            btnClose.Text = "Aceptar";
            btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // WarningView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            ClientSize = new System.Drawing.Size(463, 301);
            Controls.Add(btnClose);
            Controls.Add(lblMessage);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WarningView";
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            Controls.SetChildIndex(lblMessage, 0);
            Controls.SetChildIndex(btnClose, 0);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private CALVILIO.UI.SkinnableControls.Button btnClose;
    }
}
