/*
 * Lets the user choose the kind of business, retail or restaurant, by binding two radio buttons to
 * the AgoraProduct value of WizardState through the inherited Binder. The constructor that takes
 * an error provider builds the controls and then wires the binding. Translate later replaces the
 * designer's fixed Spanish texts with localized ones.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.Business
{
    public class BusinessPage : WizardInnerPage, IBusinessPage
    {
        private IContainer components;
        private Label lblInfo;
        private RadioButton rbtRestaurant;
        private RadioButton rbtRetail;

        /// <summary>
        /// Builds the controls only; no binding is configured, so the radio buttons do not reach
        /// WizardState.
        /// </summary>
        public BusinessPage()
        {
            InitializeComponent();
        }

        public BusinessPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ConfigureView reads rbtRetail and
            // rbtRestaurant, which are null until then.
            ConfigureView();
        }

        private void ConfigureView()
        {
            // Each radio button stands for one AgoraProductType value.
            Configure.The<WizardState>(Binder)
                .BindProperty(x => x.AgoraProduct).ToRadioButtons()
                .RadioButton(rbtRetail).Is(AgoraProductType.Retail)
                .RadioButton(rbtRestaurant).Is(AgoraProductType.Restaurant);
        }

        #region Overrides of WizardPage

        /// <summary>
        /// Overwrites the Caption, Preface and control texts that InitializeComponent hard-codes.
        /// </summary>
        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.BUSINESS_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.BUSINESS_PAGE_PREFACE_LBL);

            lblInfo.Text = Localize.Text(Res.Cfg.BUSINESS_PAGE_INFO_LBL);
            rbtRetail.Text = Localize.Text(Res.Cfg.BUSINESS_PAGE_RETAIL_RBT);
            rbtRestaurant.Text = Localize.Text(Res.Cfg.BUSINESS_PAGE_RESTAURANT_RBT);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex moves a control to index 0, so rbtRestaurant, moved last, ends up
        /// frontmost. Tab order puts rbtRetail (24) before rbtRestaurant (25), even though
        /// rbtRestaurant is drawn above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.rbtRestaurant = new RadioButton();
            this.rbtRetail = new RadioButton();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(444, 28);
            this.lblInfo.TabIndex = 23;
            this.lblInfo.Text = "Ágora le permite personalizar la instalación según su tipo de negocio. Seleccione el tipo de negocio para configurar correctamente Ágora.";
            // 
            // rbtRestaurant
            // 
            this.rbtRestaurant.AutoSize = true;
            this.rbtRestaurant.Location = new Point(23, 107);
            this.rbtRestaurant.Name = "rbtRestaurant";
            this.rbtRestaurant.Size = new Size(91, 17);
            this.rbtRestaurant.TabIndex = 25;
            this.rbtRestaurant.TabStop = true;
            this.rbtRestaurant.Text = "Restauración.";
            this.rbtRestaurant.UseVisualStyleBackColor = true;
            // 
            // rbtRetail
            // 
            this.rbtRetail.AutoSize = true;
            this.rbtRetail.Location = new Point(23, 130);
            this.rbtRetail.Name = "rbtRetail";
            this.rbtRetail.Size = new Size(104, 17);
            this.rbtRetail.TabIndex = 24;
            this.rbtRetail.TabStop = true;
            this.rbtRetail.Text = "Retail/Comercio.";
            this.rbtRetail.UseVisualStyleBackColor = true;
            // 
            // BusinessPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Caption = "Tipo de instalación";
            this.Controls.Add(this.rbtRestaurant);
            this.Controls.Add(this.rbtRetail);
            this.Controls.Add(this.lblInfo);
            this.Name = "BusinessPage";
            this.Preface = "Seleccione el tipo de su instalación.";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.rbtRetail, 0);
            this.Controls.SetChildIndex(this.rbtRestaurant, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
