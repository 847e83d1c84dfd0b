/*
 * Wizard page with one checkbox that turns sale formats on or off. ConfigureView binds the
 * checkbox to WizardState.EnableSaleFormats through the page's Binder. Translate replaces the
 * designer's default Spanish caption, preface and control texts with localized strings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using Configuration = CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.SaleFormats
{
    public class ActivateSaleFormatsPage : WizardInnerPage, IActivateSaleFormatsPage
    {
        #region Constructors
        public ActivateSaleFormatsPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only this constructor binds the checkbox to wizard state; the parameterless one builds
        /// the controls without binding them.
        /// </summary>
        public ActivateSaleFormatsPage(IErrorProvider errorProvider) : base(errorProvider)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the binding needs chkEnableSaleFormats to
            // exist.
            this.ConfigureView();
        }

        private void ConfigureView()
        {
            // Pairs the EnableSaleFormats property of WizardState with the checkbox through
            // this.Binder.
            Configuration.Configure.The<WizardState>(this.Binder)
                .And.BindProperty(x => x.EnableSaleFormats).To(this.chkEnableSaleFormats);
        }
        #endregion

        #region Methods
        public override void Translate()
        {
            // Caption and Preface are the inherited header texts; the designer sets Spanish
            // defaults for them, and these lines replace them.
            Caption = Localize.Text(Res.Cfg.ACTIVATE_SALE_FORMATS_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.ACTIVATE_SALE_FORMATS_PAGE_PREFACE_LBL);

            this.lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_SALE_FORMATS_PAGE_INFO_LBL);
            this.chkEnableSaleFormats.Text =
                Localize.Text(Res.Cfg.ACTIVATE_SALE_FORMATS_PAGE_ENABLE_MODULE_CHK);
        }
        #endregion

        #region Overrides of Control
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call (disposing is
            // true) and only when it exists; base cleanup always runs.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateSaleFormatsPage));
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkEnableSaleFormats = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(444, 48);
            this.lblInfo.TabIndex = 23;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // chkEnableSaleFormats
            // 
            this.chkEnableSaleFormats.AutoSize = true;
            this.chkEnableSaleFormats.Location = new System.Drawing.Point(68, 148);
            this.chkEnableSaleFormats.Name = "chkEnableSaleFormats";
            this.chkEnableSaleFormats.Size = new System.Drawing.Size(150, 17);
            this.chkEnableSaleFormats.TabIndex = 24;
            this.chkEnableSaleFormats.Text = "Activar venta por formatos";
            this.chkEnableSaleFormats.UseVisualStyleBackColor = true;
            // 
            // ActivateSaleFormatsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Activar ventas por formato";
            this.Controls.Add(this.chkEnableSaleFormats);
            this.Controls.Add(this.lblInfo);
            this.Name = "ActivateSaleFormatsPage";
            this.Preface = "Seleccione si va a realizar ventas por formato.";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.chkEnableSaleFormats, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region private attributes
        private IContainer components;
        private Label lblInfo;
        private CheckBox chkEnableSaleFormats;
        #endregion
    }
}
