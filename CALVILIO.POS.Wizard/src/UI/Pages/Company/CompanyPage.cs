/*
 * Collects the company's legal and contact data in ten text boxes. Each box is bound by property
 * name to a Company* property of WizardState, and the injected validator checks the result. BindTo
 * runs the base binding and then enables or locks every box according to CanModifyCompanyData.
 * Translate swaps the designer's Spanish labels for localized text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.Company
{
    public class CompanyPage : WizardInnerPage, ICompanyPage
    {
        /// <summary>
        /// Used only in ConfigureView, where it is handed to the binder.
        /// </summary>
        private readonly IWizardStateCompanyValidator validator;

        private IContainer components;
        private TextBox txtCif;
        private Label lblCif;
        private TextBox txtFiscalName;
        private Label lblFiscalName;
        private TextBox txtBusinessName;
        private Label lblBusinessName;
        private TextBox txtZipcode;
        private Label lblZipCode;
        private TextBox txtCity;
        private Label lblCity;
        private TextBox txtRegion;
        private Label lblRegion;
        private TextBox txtStreet;
        private Label lblAddress;
        private TextBox txtPhone;
        private Label lblPhone;
        private TextBox txtMail;
        private Label lblEmail;
        private TextBox txtWeb;
        private Label lblWebPage;
        private Label lblInfo;

        /// <summary>
        /// Stores the validator but never calls ConfigureView, so the boxes stay unbound and
        /// unvalidated.
        /// </summary>
        public CompanyPage(IWizardStateCompanyValidator validator)
        {
            InitializeComponent();
            this.validator = validator;
        }

        public CompanyPage(IErrorProvider errorProvider, IWizardStateCompanyValidator validator)
            : base(errorProvider)
        {
            InitializeComponent();
            // Assigned before ConfigureView, because ValidateWith reads this field; swapping the
            // two lines would pass null.
            this.validator = validator;
            ConfigureView();
        }

        #region Overrides of WizardPage

        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.COMPANY_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.COMPANY_PAGE_PREFACE_LBL);

            lblInfo.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_LBL);
            lblFiscalName.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_FISCAL_NAME_LBL);
            lblCif.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_CIF_LBL);
            lblEmail.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_EMAIL_LBL);
            lblBusinessName.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_BUSINESS_NAME_LBL);
            lblPhone.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_PHONE_LBL);
            lblWebPage.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_WEB_LBL);
            lblAddress.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_ADDRESS_LBL);
            lblRegion.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_REGION_LBL);
            lblZipCode.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_ZIPCODE_LBL);
            lblCity.Text = Localize.Text(Res.Cfg.COMPANY_PAGE_CITY_LBL);
        }

        /// <summary>
        /// CanModifyCompanyData is copied once into each box's Enabled. A later change to the flag
        /// shows only after BindTo is called again.
        /// </summary>
        public override void BindTo(WizardState state)
        {
            base.BindTo(state);

            txtBusinessName.Enabled = state.CanModifyCompanyData;
            txtFiscalName.Enabled = state.CanModifyCompanyData;
            txtCif.Enabled = state.CanModifyCompanyData;
            txtPhone.Enabled = state.CanModifyCompanyData;
            txtStreet.Enabled = state.CanModifyCompanyData;
            txtCity.Enabled = state.CanModifyCompanyData;
            txtRegion.Enabled = state.CanModifyCompanyData;
            txtZipcode.Enabled = state.CanModifyCompanyData;
            txtMail.Enabled = state.CanModifyCompanyData;
            txtWeb.Enabled = state.CanModifyCompanyData;
        }

        #endregion

        private void ConfigureView()
        {
            // The properties are named as strings, so renaming one on WizardState still compiles
            // but breaks its binding. ValidateWith attaches the validator to the whole
            // configuration.
            Configure.The<WizardState>(Binder)
                .And.BindProperty("CompanyBusinessName").To(txtBusinessName)
                .And.BindProperty("CompanyFiscalName").To(txtFiscalName)
                .And.BindProperty("CompanyCif").To(txtCif)
                .And.BindProperty("CompanyTelephone").To(txtPhone)
                .And.BindProperty("CompanyStreet").To(txtStreet)
                .And.BindProperty("CompanyCity").To(txtCity)
                .And.BindProperty("CompanyRegion").To(txtRegion)
                .And.BindProperty("CompanyZipCode").To(txtZipcode)
                .And.BindProperty("CompanyEmail").To(txtMail)
                .And.BindProperty("CompanyWeb").To(txtWeb)
                .And.ValidateWith(validator);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the boxes out in two columns at x 106 and 350, with rows 28 px apart, and caps each
        /// at 100 characters. Tab order runs left then right per row: fiscal name 0, business name
        /// 1, CIF 2, phone 3, mail 4, web 5, street 6, city 7, zip 8, region 9. Region comes last
        /// even though it sits a row below zip.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtCif = new TextBox();
            this.lblCif = new Label();
            this.txtFiscalName = new TextBox();
            this.lblFiscalName = new Label();
            this.txtBusinessName = new TextBox();
            this.lblBusinessName = new Label();
            this.txtZipcode = new TextBox();
            this.lblZipCode = new Label();
            this.txtCity = new TextBox();
            this.lblCity = new Label();
            this.txtRegion = new TextBox();
            this.lblRegion = new Label();
            this.txtStreet = new TextBox();
            this.lblAddress = new Label();
            this.txtPhone = new TextBox();
            this.lblPhone = new Label();
            this.txtMail = new TextBox();
            this.lblEmail = new Label();
            this.txtWeb = new TextBox();
            this.lblWebPage = new Label();
            this.lblInfo = new Label();
            this.SuspendLayout();
            // 
            // txtCif
            // 
            this.txtCif.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCif.Location = new Point(106, 148);
            this.txtCif.MaxLength = 100;
            this.txtCif.Name = "txtCif";
            this.txtCif.Size = new Size(124, 20);
            this.txtCif.TabIndex = 2;
            // 
            // lblCif
            // 
            this.lblCif.Location = new Point(12, 152);
            this.lblCif.Name = "lblCif";
            this.lblCif.Size = new Size(84, 13);
            this.lblCif.TabIndex = 4;
            this.lblCif.Text = "CIF:";
            this.lblCif.TextAlign = ContentAlignment.TopRight;
            // 
            // txtFiscalName
            // 
            this.txtFiscalName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtFiscalName.Location = new Point(106, 120);
            this.txtFiscalName.MaxLength = 100;
            this.txtFiscalName.Name = "txtFiscalName";
            this.txtFiscalName.Size = new Size(124, 20);
            this.txtFiscalName.TabIndex = 0;
            // 
            // lblFiscalName
            // 
            this.lblFiscalName.Location = new Point(12, 124);
            this.lblFiscalName.Name = "lblFiscalName";
            this.lblFiscalName.Size = new Size(83, 13);
            this.lblFiscalName.TabIndex = 2;
            this.lblFiscalName.Text = "Nombre Fiscal:";
            this.lblFiscalName.TextAlign = ContentAlignment.TopRight;
            // 
            // txtBusinessName
            // 
            this.txtBusinessName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBusinessName.Location = new Point(350, 120);
            this.txtBusinessName.MaxLength = 100;
            this.txtBusinessName.Name = "txtBusinessName";
            this.txtBusinessName.Size = new Size(124, 20);
            this.txtBusinessName.TabIndex = 1;
            // 
            // lblBusinessName
            // 
            this.lblBusinessName.Location = new Point(240, 124);
            this.lblBusinessName.Name = "lblBusinessName";
            this.lblBusinessName.Size = new Size(102, 13);
            this.lblBusinessName.TabIndex = 0;
            this.lblBusinessName.Text = "Nombre Comercial:";
            this.lblBusinessName.TextAlign = ContentAlignment.TopRight;
            // 
            // txtZipcode
            // 
            this.txtZipcode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtZipcode.Location = new Point(350, 248);
            this.txtZipcode.MaxLength = 100;
            this.txtZipcode.Name = "txtZipcode";
            this.txtZipcode.Size = new Size(124, 20);
            this.txtZipcode.TabIndex = 8;
            // 
            // lblZipCode
            // 
            this.lblZipCode.Location = new Point(248, 252);
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.Size = new Size(93, 13);
            this.lblZipCode.TabIndex = 10;
            this.lblZipCode.Text = "Código Postal:";
            this.lblZipCode.TextAlign = ContentAlignment.TopRight;
            // 
            // txtCity
            // 
            this.txtCity.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCity.Location = new Point(106, 248);
            this.txtCity.MaxLength = 100;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new Size(124, 20);
            this.txtCity.TabIndex = 7;
            // 
            // lblCity
            // 
            this.lblCity.Location = new Point(12, 252);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new Size(83, 13);
            this.lblCity.TabIndex = 8;
            this.lblCity.Text = "Población:";
            this.lblCity.TextAlign = ContentAlignment.TopRight;
            // 
            // txtRegion
            // 
            this.txtRegion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtRegion.Location = new Point(106, 276);
            this.txtRegion.MaxLength = 100;
            this.txtRegion.Name = "txtRegion";
            this.txtRegion.Size = new Size(124, 20);
            this.txtRegion.TabIndex = 9;
            // 
            // lblRegion
            // 
            this.lblRegion.Location = new Point(12, 280);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new Size(84, 13);
            this.lblRegion.TabIndex = 6;
            this.lblRegion.Text = "Provincia:";
            this.lblRegion.TextAlign = ContentAlignment.TopRight;
            // 
            // txtStreet
            // 
            this.txtStreet.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtStreet.Location = new Point(106, 220);
            this.txtStreet.MaxLength = 100;
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Size = new Size(368, 20);
            this.txtStreet.TabIndex = 6;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new Point(12, 224);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new Size(81, 13);
            this.lblAddress.TabIndex = 2;
            this.lblAddress.Text = "Dirección:";
            this.lblAddress.TextAlign = ContentAlignment.TopRight;
            // 
            // txtPhone
            // 
            this.txtPhone.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPhone.Location = new Point(350, 148);
            this.txtPhone.MaxLength = 100;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(124, 20);
            this.txtPhone.TabIndex = 3;
            // 
            // lblPhone
            // 
            this.lblPhone.Location = new Point(268, 152);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new Size(74, 13);
            this.lblPhone.TabIndex = 10;
            this.lblPhone.Text = "Teléfono:";
            this.lblPhone.TextAlign = ContentAlignment.TopRight;
            // 
            // txtMail
            // 
            this.txtMail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtMail.Location = new Point(106, 176);
            this.txtMail.MaxLength = 100;
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new Size(124, 20);
            this.txtMail.TabIndex = 4;
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new Point(12, 180);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(83, 13);
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "Correo Elect.:";
            this.lblEmail.TextAlign = ContentAlignment.TopRight;
            // 
            // txtWeb
            // 
            this.txtWeb.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtWeb.Location = new Point(350, 176);
            this.txtWeb.MaxLength = 100;
            this.txtWeb.Name = "txtWeb";
            this.txtWeb.Size = new Size(124, 20);
            this.txtWeb.TabIndex = 5;
            // 
            // lblWebPage
            // 
            this.lblWebPage.Location = new Point(248, 180);
            this.lblWebPage.Name = "lblWebPage";
            this.lblWebPage.Size = new Size(93, 13);
            this.lblWebPage.TabIndex = 6;
            this.lblWebPage.Text = "Página Web:";
            this.lblWebPage.TextAlign = ContentAlignment.TopRight;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(456, 28);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Introduzca los datos legales y la información de contacto de su empresa. Esta información se mostrará en los tickets y facturas que imprima.";
            // 
            // CompanyPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Caption = "Configurar empresa";
            this.Controls.Add(this.txtZipcode);
            this.Controls.Add(this.lblZipCode);
            this.Controls.Add(this.txtWeb);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.lblWebPage);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.txtRegion);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblRegion);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.txtStreet);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtCif);
            this.Controls.Add(this.lblCif);
            this.Controls.Add(this.txtBusinessName);
            this.Controls.Add(this.lblBusinessName);
            this.Controls.Add(this.txtFiscalName);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblFiscalName);
            this.Name = "CompanyPage";
            this.Preface = "Introduzca los datos de su empresa.";
            this.Controls.SetChildIndex(this.lblFiscalName, 0);
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.txtFiscalName, 0);
            this.Controls.SetChildIndex(this.lblBusinessName, 0);
            this.Controls.SetChildIndex(this.txtBusinessName, 0);
            this.Controls.SetChildIndex(this.lblCif, 0);
            this.Controls.SetChildIndex(this.txtCif, 0);
            this.Controls.SetChildIndex(this.lblAddress, 0);
            this.Controls.SetChildIndex(this.txtStreet, 0);
            this.Controls.SetChildIndex(this.lblPhone, 0);
            this.Controls.SetChildIndex(this.txtPhone, 0);
            this.Controls.SetChildIndex(this.lblRegion, 0);
            this.Controls.SetChildIndex(this.lblEmail, 0);
            this.Controls.SetChildIndex(this.txtRegion, 0);
            this.Controls.SetChildIndex(this.txtMail, 0);
            this.Controls.SetChildIndex(this.lblCity, 0);
            this.Controls.SetChildIndex(this.lblWebPage, 0);
            this.Controls.SetChildIndex(this.txtCity, 0);
            this.Controls.SetChildIndex(this.txtWeb, 0);
            this.Controls.SetChildIndex(this.lblZipCode, 0);
            this.Controls.SetChildIndex(this.txtZipcode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
