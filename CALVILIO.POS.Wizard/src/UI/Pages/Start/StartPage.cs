/*
 * First wizard page, where the user picks a language. The list is bound to
 * WizardState.LanguageCode and shows each code through the converter's GetName. A pick pushes the
 * selection into the model and switches the stored localizer to that code. It then retranslates
 * this page and raises LanguageChanged.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using System;
using System.Windows.Forms;


namespace CALVILIO.POS.Wizard.UI.Pages.Start
{
    public class StartPage : WizardOuterPage, IStartPage
    {
        private readonly ILocalizer localizer;
        private readonly ListControlBinder<WizardState> languageBinder;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ListBox lstLanguages;


        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action LanguageChanged = () => { };


        public StartPage(ILanguageNameConverter converter, ILocalizerFactory factory,
                IErrorProvider errorProvider)
            : base(errorProvider)
        {
            localizer = factory.GetCurrentThreadLocalizer();

            this.InitializeComponent();

            languageBinder = new ListControlBinder<WizardState>(lstLanguages, "LanguageCode", ErrorProvider);
            Configure.The<WizardState>(Binder).Add(languageBinder);

            languageBinder.FormatValueWith(x => converter.GetName((string)x));
            lstLanguages.SelectedValueChanged += OnSelectedLanguage;
        }

        private void OnSelectedLanguage(object sender, EventArgs eventArgs)
        {
            // UpdateModel must run first so that GetModel returns the newly chosen code rather
            // than the previous one.
            Binder.UpdateModel();
            localizer.SetLanguageCode(Binder.GetModel().LanguageCode);
            this.Translate();
            LanguageChanged();
        }

        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.START_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.START_PAGE_PREFACE_LBL);
            lblLanguage.Text = Localize.Text(Res.Cfg.START_PAGE_LANGUAGE_LBL);
        }

        public override void BindTo(WizardState state)
        {
            // The handler is detached while the list is refilled and bound, so loading the state
            // does not switch the language as if the user had chosen one; it is attached again
            // afterwards.
            lstLanguages.SelectedValueChanged -= OnSelectedLanguage;
            languageBinder.FillWith(state.LanguageCodes);
            base.BindTo(state);
            lstLanguages.SelectedValueChanged += OnSelectedLanguage;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPage));
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lstLanguages = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lblLanguage
            // 
            this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblLanguage.Location = new System.Drawing.Point(176, 184);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(288, 13);
            this.lblLanguage.TabIndex = 5;
            this.lblLanguage.Text = "Por favor seleccione un idioma:";
            // 
            // lstLanguages
            // 
            this.lstLanguages.FormattingEnabled = true;
            this.lstLanguages.Location = new System.Drawing.Point(179, 202);
            this.lstLanguages.Name = "lstLanguages";
            this.lstLanguages.Size = new System.Drawing.Size(297, 82);
            this.lstLanguages.TabIndex = 6;
            // 
            // StartPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Bienvenido al Asistente de Configuración de Ágora";
            this.Controls.Add(this.lstLanguages);
            this.Controls.Add(this.lblLanguage);
            this.Name = "StartPage";
            this.Preface = resources.GetString("$this.Preface");
            this.Controls.SetChildIndex(this.lblLanguage, 0);
            this.Controls.SetChildIndex(this.lstLanguages, 0);
            this.ResumeLayout(false);
        }
    }
}
