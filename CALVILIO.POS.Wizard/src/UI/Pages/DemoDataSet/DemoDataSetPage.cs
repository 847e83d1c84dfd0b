/*
 * Shows a combo box of demo data sets bound to the wizard state's selected set, with its labels
 * taken from localized resources. Each time the state is bound, a lite state gets the list without
 * the set whose description matches the localized fashion-store text. A selection pointing at that
 * removed set is moved to the first remaining set before the base binding runs.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.Wizard.UI.Pages.DemoDataSet
{
    public partial class DemoDataSetPage : WizardInnerPage, IDemoDataSetPage
    {
        private readonly ListControlBinder<WizardState> listBinder;

        public DemoDataSetPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            InitializeComponent();
            // Links cmbData to the SelectedDemoRetailDataSet property of WizardState and does not
            // accept an empty selection.
            this.listBinder = new ListControlBinder<WizardState>(this.cmbData, "SelectedDemoRetailDataSet", this.ErrorProvider)
            {
                AllowNullValue = false
            };
            // Each item is shown in the combo box by its Description property.
            this.listBinder.ShowOptionProperty("Description");

            // Registers the list binder with the page's Binder so it takes part in the page's
            // binding.
            Configure.The<WizardState>(this.Binder).Add(this.listBinder);
        }

        public override void Translate()
        {
            this.Caption = Localize.Text(Res.Cfg.DEMO_DATA_SET_PAGE_CAPTION_LBL);
            this.Preface = Localize.Text(Res.Cfg.DEMO_DATA_SET_PAGE_PREFACE_LBL);
            this.lblInfo.Text = Localize.Text(Res.Cfg.DEMO_DATA_SET_PAGE_LBL);
            this.lblDataSet.Text = Localize.Text(Res.Cfg.DEMO_DATA_SET_PAGE_DATA_SET_LBL);
        }
               
        public override void BindTo(WizardState state)
        {
            IEnumerable<CALVILIO.POS.Wizard.ViewModel.DemoDataSet> retailDataSets;
            if (!state.IsLite)
                retailDataSets = state.DemoRetailDataSets;
            else
            {
                // Sets are matched only by description, using the localized text in the state's
                // own language rather than the UI language.
                retailDataSets = state.DemoRetailDataSets.Where(s => s.Description != Localize.Text(state.LanguageCode, Res.Const.FASHIONSTORE_DATA_BUILDER));
            }

            this.listBinder.FillWith<CALVILIO.POS.Wizard.ViewModel.DemoDataSet>(retailDataSets);
            // Runs after FillWith, so the selection is replaced with a set that is in the combo
            // box's new list.
            if (state.IsLite && state.SelectedDemoRetailDataSet.Description == Localize.Text(state.LanguageCode, Res.Const.FASHIONSTORE_DATA_BUILDER))
            {
                state.SelectedDemoRetailDataSet = retailDataSets.First();
            }
            
            // Called last so the base binding sees the corrected selection.
            base.BindTo(state);
        }
    }
}
