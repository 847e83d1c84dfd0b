/*
 * Wizard page for picking which product families to use. The options come from
 * WizardState.Families, and checked items are bound to SelectedFamilies through a checked-list
 * binder added to the page's main binder. A second binder, for a single FamilyInfo, shows the name
 * and content of whichever entry is currently highlighted. Translate localizes the fixed labels.
 */
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages.Family
{
    public partial class FamilyPage : WizardInnerPage, IFamilyPage
    {
        #region Fields
        /// <summary>
        /// Connects the checked list box to the state's SelectedFamilies. It is created in
        /// ConfigureView and given its options in BindTo.
        /// </summary>
        private CheckedListBoxBinder<WizardState, FamilyInfo> familiesBinder;
        /// <summary>
        /// Binds only the highlighted family to the detail labels, apart from the wizard state
        /// binder.
        /// </summary>
        private IScreenBinder<FamilyInfo> familyInfoBinder;
        #endregion
        #region Constructors
        public FamilyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must come first, because ConfigureView uses chklstBoxFamilies and
        /// the labels.
        /// </summary>
        public FamilyPage(IErrorProvider errorProvider) : base(errorProvider)
        {
            InitializeComponent();
            ConfigureView();
        }
        #endregion
        #region Methods
        private void ConfigureView()
        {
            this.familiesBinder = new CheckedListBoxBinder<WizardState, FamilyInfo>(this.chklstBoxFamilies, "SelectedFamilies", ErrorProvider);
            this.familyInfoBinder = new ScreenBinder<FamilyInfo>(ErrorProvider);
            Configure.The<WizardState>(Binder)
                .Add(familiesBinder);

            Configure.The<FamilyInfo>(familyInfoBinder)
                .And.BindProperty(x => x.Name).To(lblFamilyName)
                .And.BindProperty(x => x.Content).To(lblContent);
            //Otros eventos

            this.chklstBoxFamilies.SelectedIndexChanged += new EventHandler(this.OnSelectedFamilyChanged);
        }
        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.FAMILY_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.FAMILY_PAGE_PREFACE_LBL);
            
            this.lblInfo.Text = Localize.Text(Res.Cfg.FAMILY_PAGE_INFO_LBL);
            this.lblContentOf.Text = Localize.Text(Res.Cfg.FAMILY_PAGE_CONTENT_OF_LBL);
        }
        public override void BindTo(WizardState state)
        {
            // On every BindTo call the list is refilled from state.Families and shows each item's
            // Name, before base.BindTo binds the state.
            this.familiesBinder.FillWith(state.Families);
            this.familiesBinder.ShowOptionProperty("Name");
            base.BindTo(state);
        }
        private void OnSelectedFamilyChanged(object sender, EventArgs e)
        {
            // Highlighting is separate from checking, though CheckOnClick makes one click do both.
            // If SelectedItem is null or not a FamilyInfo, the labels keep the previous family's
            // values.
            FamilyInfo f = this.chklstBoxFamilies.SelectedItem as FamilyInfo;
            if (f != null) {
                this.familyInfoBinder.BindTo(f);
            }
        }
        #endregion
    }
}
