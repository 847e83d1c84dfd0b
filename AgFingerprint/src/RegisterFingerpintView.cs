/*
 * Modal dialog that shows enrollment progress: the latest capture image, a running count out of
 * four and a status log. It forwards Load and the close button to the presenter, which must be
 * attached through AttachPresenter before the form is shown. Its public update methods may be
 * called from any thread because they marshal onto the UI thread.
 */
namespace AgFingerprint
{
    public class RegisterFingerpintView : Form
    {
        private RegisterFingerprintPresenter presenter;

        /// <summary>
        /// Counts the samples shown since the last Reset and drives the n/4 label.
        /// </summary>
        private int samplesCaptured;

        public RegisterFingerpintView()
        {
            InitializeComponent();

            btnCancel.Click += (object x, EventArgs y) => { Cancel(); };
            // Capture starts when the form first loads, so opening the dialog begins reading
            // fingerprints.
            Load += (object x, EventArgs y) => { StartCapture(); };
        }

        public void AttachPresenter(RegisterFingerprintPresenter presenter)
        {
            this.presenter = presenter;
        }

        private void StartCapture()
        {
            presenter.StartCapture();
        }

        private void Cancel()
        {
            presenter.Cancel();
        }

        private int FingerPrintsCompleted
        {
            set
            {
                // The total of 4 is fixed text and must be kept in step with
                // FingerprintEnrollment.MIN_REQUIRED_CAPTURES.
                lblRetries.Text = string.Format("{0}/4", value);
            }
        }

        public void Reset()
        {
            RunInUIThreadAsync(() =>
            {
                FingerPrintsCompleted = 0;
                samplesCaptured = 0;
                fingerPrintPicture.Image = null;
                txtStatus.Text = string.Empty;
            });
        }

        public void ShowSample(Bitmap sample)
        {
            // The sample is copied and scaled to the picture box size; the counter advances only
            // here, once per shown sample, so three samples display 3/4.
            RunInUIThreadAsync(() => { fingerPrintPicture.Image = new Bitmap(sample, fingerPrintPicture.Size); FingerPrintsCompleted = ++samplesCaptured; });
        }

        public void ShowStatus(string msg)
        {
            RunInUIThreadAsync(() => { txtStatus.AppendText(msg + Environment.NewLine); });
        }

        public void ShowMessage(string message)
        {
            RunInUIThread(() => Messages.Show(message));
        }

        /// <summary>
        /// Posts without waiting, so a worker-thread caller continues at once and the update runs
        /// later, in order, on the UI thread.
        /// </summary>
        private void RunInUIThreadAsync(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// Waits until the action finishes, so a caller of ShowMessage stays blocked until the user
        /// closes the message box.
        /// </summary>
        private void RunInUIThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action.Invoke();
            }
        }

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
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterFingerpintView));
            grpSelectUser = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            txtStatus = new System.Windows.Forms.RichTextBox();
            lblRetries = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            fingerPrintPicture = new System.Windows.Forms.PictureBox();
            btnCancel = new System.Windows.Forms.Button();
            grpSelectUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)fingerPrintPicture).BeginInit();
            SuspendLayout();
            // 
            // grpSelectUser
            // 
            grpSelectUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            grpSelectUser.Controls.Add(label2);
            grpSelectUser.Controls.Add(txtStatus);
            grpSelectUser.Controls.Add(lblRetries);
            grpSelectUser.Controls.Add(label1);
            grpSelectUser.Controls.Add(fingerPrintPicture);
            grpSelectUser.Location = new System.Drawing.Point(8, 8);
            grpSelectUser.Name = "grpSelectUser";
            grpSelectUser.Size = new System.Drawing.Size(512, 436);
            grpSelectUser.TabIndex = 2;
            grpSelectUser.TabStop = false;
            grpSelectUser.Text = "Registro";
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(284, 62);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(93, 13);
            label2.TabIndex = 17;
            label2.Text = "Estado del Lector:";
            // 
            // txtStatus
            // 
            txtStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtStatus.Location = new System.Drawing.Point(284, 80);
            txtStatus.Name = "txtStatus";
            txtStatus.Size = new System.Drawing.Size(216, 316);
            txtStatus.TabIndex = 16;
            txtStatus.Text = "";
            // 
            // lblRetries
            // 
            lblRetries.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblRetries.AutoSize = true;
            lblRetries.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblRetries.Location = new System.Drawing.Point(116, 408);
            lblRetries.Name = "lblRetries";
            lblRetries.Size = new System.Drawing.Size(29, 16);
            lblRetries.TabIndex = 15;
            lblRetries.Text = "1/4";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(12, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(484, 36);
            label1.TabIndex = 13;
            label1.Text = "Presione el dedo sobre lector para registrar su huella dactilar.  Este proceso deberá realizarse 4 veces.";
            // 
            // fingerPrintPicture
            // 
            fingerPrintPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            fingerPrintPicture.BackColor = System.Drawing.SystemColors.Window;
            fingerPrintPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            fingerPrintPicture.Location = new System.Drawing.Point(12, 80);
            fingerPrintPicture.Name = "fingerPrintPicture";
            fingerPrintPicture.Size = new System.Drawing.Size(258, 316);
            fingerPrintPicture.TabIndex = 12;
            fingerPrintPicture.TabStop = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(444, 452);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cerrar";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // RegisterFingerpintView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(527, 481);
            Controls.Add(btnCancel);
            Controls.Add(grpSelectUser);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RegisterFingerpintView";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Registrar Huella Digital";
            grpSelectUser.ResumeLayout(false);
            grpSelectUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)fingerPrintPicture).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer? components = null;
        private System.Windows.Forms.GroupBox grpSelectUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox txtStatus;
        private System.Windows.Forms.Label lblRetries;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox fingerPrintPicture;
        private System.Windows.Forms.Button btnCancel;
    }
}
