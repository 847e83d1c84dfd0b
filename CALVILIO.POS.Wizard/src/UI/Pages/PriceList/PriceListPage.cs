/*
 * Lets the user name up to four special price lists. It binds text boxes to PriceLists[0] through
 * PriceLists[3] and the checkbox to CreateAdditionalPriceLists, and the injected validator checks
 * the bound state. The checkbox decides which fields can be edited: every text box and label is
 * enabled exactly when it is ticked. The wiring constructor runs InitializeComponent before
 * ConfigureView, because the binding and the event handler need the controls to exist.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.PriceList
{
    public partial class PriceListPage : WizardInnerPage, IPriceListPage
    {
        private readonly IWizardStateSpecialPriceListValidator validator;

        /// <summary>
        /// Builds only the controls. No binding, handler or validator is set up, and validator
        /// stays null.
        /// </summary>
        public PriceListPage()
        {
            InitializeComponent();
        }

        public PriceListPage(IWizardStateSpecialPriceListValidator validator, IErrorProvider errorProvider)
            : base(errorProvider)
        {
            this.validator = validator;

            InitializeComponent();
            ConfigureView();
            // Setting Checked to its default false raises no CheckedChanged, so the next call is
            // what disables the fields at start.
            chkAdditionalPriceLists.Checked = false;
            EnablePriceListsEdition();
        }

        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_PREFACE_LBL);

            lblInfo.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_INFO_LBL);
            lblPriceList0.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_PRICE_LIST_LBL);
            lblPriceList1.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_PRICE_LIST_LBL);
            lblPriceList2.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_PRICE_LIST_LBL);
            lblPriceList3.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_PRICE_LIST_LBL);
            chkAdditionalPriceLists.Text = Localize.Text(Res.Cfg.PRICE_LIST_PAGE_CREATE_SPECIAL_PRICE_LIST_BTN);
        }

        private void ConfigureView()
        {
            chkAdditionalPriceLists.CheckedChanged += (sender, e) => EnablePriceListsEdition(); 

            Configure
                .The(Binder)
                .And.BindProperty("PriceLists[0]").To(txtPriceList0)
                .And.BindProperty("PriceLists[1]").To(txtPriceList1)
                .And.BindProperty("PriceLists[2]").To(txtPriceList2)
                .And.BindProperty("PriceLists[3]").To(txtPriceList3)
                .And.BindProperty("CreateAdditionalPriceLists").To(chkAdditionalPriceLists)
                .And.ValidateWith(validator);
        }

        private void EnablePriceListsEdition()
        {
            // The first text box gets the same value as the others, so all four boxes and labels
            // mirror the checkbox.
            txtPriceList1.Enabled = 
                txtPriceList2.Enabled = 
                    txtPriceList3.Enabled = chkAdditionalPriceLists.Checked;
            txtPriceList0.Enabled = chkAdditionalPriceLists.Checked;
            lblPriceList0.Enabled = 
                lblPriceList1.Enabled =
                    lblPriceList2.Enabled =
                        lblPriceList3.Enabled = chkAdditionalPriceLists.Checked;
        }
    }
}
