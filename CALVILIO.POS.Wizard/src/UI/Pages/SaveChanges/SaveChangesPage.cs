/*
 * Shows the progress of building the database. Translate replaces the designer's Spanish caption,
 * preface and info text with localized strings. ShowStatusFromAnyThread lets the worker that
 * builds the database post status lines into lblStatus, which sits under the process indicator.
 */
using CALVILIO.POS.Common.Localization;

using CALVILIO.POS.Infrastructure.System;

using CALVILIO.Windows.Forms;


namespace CALVILIO.POS.Wizard.UI.Pages.SaveChanges
{
    public class SaveChangesPage : WizardInnerPage, ISaveChangesPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblInfo;
        private CALVILIO.POS.ApplicationCore.UI.Controls.ProcessIndicator processIndicator;
        private System.Windows.Forms.Label lblStatus;

        public SaveChangesPage()
        {
            this.InitializeComponent();
        }

        public SaveChangesPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            this.InitializeComponent();
        }

        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.SAVE_CHANGES_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.SAVE_CHANGES_PAGE_PREFACE_LBL);
            lblInfo.Text = Localize.Text(Res.Cfg.SAVE_CHANGES_PAGE_INFO_LBL);
        }

        /// <summary>
        /// Called with progress messages from a thread-pool thread, so the label assignment is
        /// wrapped in UIThreadChecker.Invoke rather than done directly on the calling thread.
        /// </summary>
        public void ShowStatusFromAnyThread(string status)
        {
            UIThreadChecker.Invoke(() => { lblStatus.Text = status; });
        }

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
            this.lblInfo = new System.Windows.Forms.Label();
            this.processIndicator = new CALVILIO.POS.ApplicationCore.UI.Controls.ProcessIndicator();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(448, 44);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "A continuación, se creará una nueva base de datos para Ágora con la información que ha introducido en este asistente. Esta operación puede tardar unos minutos, por favor, espere.";
            // 
            // processIndicator
            // 
            this.processIndicator.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.processIndicator.CycleSpeed = 5000;
            this.processIndicator.DrawBorder = true;
            this.processIndicator.ForeColor = System.Drawing.Color.FromArgb(236, 19, 61);
            this.processIndicator.Location = new System.Drawing.Point(32, 144);
            this.processIndicator.Name = "processIndicator";
            this.processIndicator.ShapeSize = 7;
            this.processIndicator.ShapeSpacing = 5;
            this.processIndicator.ShapeToDraw = CALVILIO.POS.ApplicationCore.UI.Controls.ProcessIndicator.ElementStyle.Circle;
            this.processIndicator.Size = new System.Drawing.Size(428, 23);
            this.processIndicator.TabIndex = 6;
            this.processIndicator.Text = "processIndicator";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(32, 172);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(428, 44);
            this.lblStatus.TabIndex = 7;
            // 
            // SaveChangesPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Creando base de datos";
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.processIndicator);
            this.Controls.Add(this.lblInfo);
            this.Name = "SaveChangesPage";
            this.Preface = "Actualizando base de datos con la información recogida.";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.processIndicator, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.ResumeLayout(false);
        }
    }
}
