/*
 * Final wizard page whose only job is to show how the wizard ended. BindTo reads the cancellation
 * flag from the wizard state and picks either the interrupted or the completed caption and preface
 * from the localized resources.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Wizard.UI.Pages;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.Wizard.UI.Pages.End
{
    public partial class EndPage : WizardOuterPage, IEndPage
    {
        #region Constructors
        public EndPage()
        {
            InitializeComponent();
        }
        #endregion

        #region WizardPage Members
        public override void BindTo(WizardState state)
        {
            // Caption and preface test the same flag, so they always come from the same pair: a
            // cancelled state shows both interrupted texts, any other state shows both completed
            // texts.
            Caption = state.IsCancelled ? Localize.Text(Res.Cfg.END_PAGE_CAPTION_INTERRUPTED_LBL) : Localize.Text(Res.Cfg.END_PAGE_CAPTION_COMPLETED_LBL);
            Preface = state.IsCancelled ? Localize.Text(Res.Cfg.END_PAGE_PREFACE_INTERRUPTED_LBL) : Localize.Text(Res.Cfg.END_PAGE_PREFACE_COMPLETED_LBL);
        }
        #endregion
    }
}
