using System.ComponentModel;
using System.Windows.Forms;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    /// <summary>
    /// Base of every wizard page: a caption and preface shown by the page frame, and a screen
    /// binder over the shared WizardState that BindTo fills and UpdateWizardState reads back.
    /// </summary>
    public class WizardPage : UserControl, IWizardPage
    {
        public const int PAGE_WIDTH = 500;
        public const int PAGE_HEIGHT = 320;

        private readonly ScreenBinder<WizardState> binder;

        /// <summary>
        /// Without an error provider the page cannot show validation marks; used by pages with no
        /// bound fields.
        /// </summary>
        public WizardPage()
            : this(null)
        {
        }

        public WizardPage(IErrorProvider errorProvider)
        {
            ErrorProvider = errorProvider;
            binder = new ScreenBinder<WizardState>(errorProvider);
            Size = new System.Drawing.Size(PAGE_WIDTH, PAGE_HEIGHT);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IErrorProvider ErrorProvider { get; }

        protected ScreenBinder<WizardState> Binder
        {
            get { return binder; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWizardPagePresenter Presenter { get; private set; }

        public virtual string Caption { get; set; }

        public virtual string Preface { get; set; }

        public void SetPresenter(IWizardPagePresenter presenter)
        {
            Presenter = presenter;
        }

        public virtual void BindTo(WizardState state)
        {
            binder.BindTo(state);
        }

        /// <summary>
        /// Writes the controls back into the state and validates it; false keeps the user on the
        /// page.
        /// </summary>
        public virtual bool UpdateWizardState()
        {
            return binder.GetModel() == null || binder.UpdateModel();
        }

        public UserControl AsUserControl()
        {
            return this;
        }

        public virtual void Translate()
        {
        }

        public virtual void ConfigureForLite(WizardState state)
        {
        }
    }
}
