/*
 * Wizard page where the user chooses whether to create a spreadsheet file for price import and
 * where to save it. The constructor that takes an error provider and validator wires up the
 * designer controls. It binds the text box and checkbox to WizardState's ExcelFileFullName and
 * CreateExcelFile, checked by the injected validator. The browse button opens a save dialog whose
 * chosen path goes into the text box, and toggling the checkbox enables or disables both file
 * controls. Translate replaces the designer's Spanish text with localized strings.
 */
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Wizard.UI.Pages;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.Excel
{
    public partial class ExcelPage : WizardInnerPage, IExcelPage
    {
        #region Fields
        private readonly IWizardStateExcelFileValidator validator;
        #endregion
        #region Constructors
        /// <summary>
        /// Runs only InitializeComponent, so no binding, validation, browse handler or checkbox
        /// handler is set up, and the validator stays null.
        /// </summary>
        public ExcelPage()
        {
            InitializeComponent();
        }
        public ExcelPage(IErrorProvider errorProvider, IWizardStateExcelFileValidator validator)
            : base(errorProvider)
        {
            // Must be assigned before ConfigureView, because ValidateWith reads this field.
            this.validator = validator;
            // Creates btnBrowse, txtFileFullName and chkCreateExcelFile, which ConfigureView
            // references, so it has to run first.
            InitializeComponent();
            ConfigureView();
        }
        #endregion
        #region Methods
        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.EXCEL_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.EXCEL_PAGE_PREFACE_LBL);

            this.lblInfo.Text = Localize.Text(Res.Cfg.EXCEL_PAGE_INFO_LBL);
            this.chkCreateExcelFile.Text = Localize.Text(Res.Cfg.EXCEL_PAGE_CREATE_EXCEL_FILE_CHK);
            this.lblFile.Text = Localize.Text(Res.Cfg.EXCEL_PAGE_FILE_LBL);
        }
        private void ConfigureView()
        {
            Configure.TheScreen().And.On(this.btnBrowse).Click.Do(this.ShowSaveFileDialog).And.The(this.btnBrowse).HasImage(SkinManager.CurrentSkin.Icons.SearchFile16);
            Configure.The<WizardState>(Binder)
                .And.BindProperty("ExcelFileFullName").To(this.txtFileFullName)
                .And.BindProperty("CreateExcelFile").To(this.chkCreateExcelFile)
                .And.ValidateWith(this.validator);

            // The handler runs only when Checked changes. Until then both file controls keep their
            // designer state, which is enabled.
            this.chkCreateExcelFile.CheckedChanged += (object e, EventArgs f) =>
            {
                this.btnBrowse.Enabled = this.txtFileFullName.Enabled = this.chkCreateExcelFile.Checked;
            };
        }
        private void ShowSaveFileDialog()
        {
            // A new dialog is built on each click and disposed by the using block. OverwritePrompt
            // asks before replacing an existing file, and CheckFileExists is off so a new name is
            // accepted.
            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                saveDlg.OverwritePrompt = true;
                saveDlg.AddExtension = true;
                saveDlg.CheckFileExists = false;
                saveDlg.Filter = "Archivos de Microsoft Excel (*.xls)|*.xls";
                // Passing this as owner makes the dialog modal to the page. If the user cancels,
                // the text box is left unchanged.
                if (saveDlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtFileFullName.Text = saveDlg.FileName;
                }
            }
        }
        #endregion
    }
}
