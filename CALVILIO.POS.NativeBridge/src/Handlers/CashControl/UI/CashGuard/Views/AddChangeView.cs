/*
 * Lets the user feed change into a CashGuard machine. The base class reports the machine's status
 * and amount through OnHandle, which refreshes the amount and allows OK only while the status is
 * Idle. OK and Cancel both disable pay-in first, then either deposit or regret the cash, and set
 * DialogResult only after that.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.UI.SkinnableControls;
using Res = CALVILIO.POS.Common.Localization.Res.Web;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    /// <summary>
    /// Adds change: the cash put in is kept by the machine when accepted and handed back when
    /// cancelled.
    /// </summary>
    public partial class AddChangeView : CashGuardView
    {
        public AddChangeView(CashGuardIntegration cg) : base(cg)
        {
            InitializeComponent();

            Text = Localize.Text(Res.CASHINFINITY_ADD_CHANGE_VIEW);
            Image = SkinManager.CurrentSkin.Icons.CashGuard;

            lblInfo.Text = Localize.Text(Res.CASHINFINITY_ADD_CHANGE_VIEW_INFO_LBL);
            lblIntroducedLbl.Text = Localize.Text(Res.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL);
            btnCancel.Text = Localize.Text(ResCommon.CANCEL_BTN);
            btnOk.Text = Localize.Text(ResCommon.OK_BTN);
            btnOk.Image = SkinManager.CurrentSkin.Icons.OK;
            btnCancel.Image = SkinManager.CurrentSkin.Icons.Cancel;
        }

        protected override void OnHandle(CashGuardStatus status, int amount)
        {
            // Control updates go through UIThreadChecker.Invoke, and Application.DoEvents then
            // processes pending messages so that the new amount repaints at once.
            UIThreadChecker.Invoke(() =>
            {
                // The integer amount is converted by Currency.ToEuros before it is formatted.
                lblIntroducedAmount.Text = Currency.ToCurrencyAndSymbolString(Currency.ToEuros(amount));
                // Any status other than Idle disables OK, so a deposit cannot be started in any
                // other state.
                btnOk.Enabled = status == CashGuardStatus.Idle;
                Application.DoEvents();
            });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                cg.DisablePayinCG();
                cg.DepositCG();
                // This line is reached only if both machine calls return without throwing, so a
                // failing deposit leaves DialogResult unset by this line.
                DialogResult = DialogResult.OK;
            });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                cg.DisablePayinCG();
                cg.RegretCG();
                // As with OK, this line runs only after both machine calls have returned.
                DialogResult = DialogResult.Cancel;
            });
        }
    }
}
