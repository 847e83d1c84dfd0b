/*
 * Shows a CashGuard dialog that displays the amount taken in so far, as reported through the base
 * view's OnHandle hook, and lets the user accept or cancel the exchange. Both buttons first
 * disable pay-in on the shared integration object cg. OK then asks cg to complete the change and
 * Cancel asks it to roll back. Each button then closes the dialog with the matching result.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;
using Res = CALVILIO.POS.Common.Localization.Res.Web;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    public partial class GiveChangeView : CashGuardView
    {
        private int IntroducedAmount { get; set; }

        public GiveChangeView(CashGuardIntegration cg) : base(cg)
        {
            InitializeComponent();

            Text = Localize.Text(Res.CASHGUARD_GIVE_CHANGE_VIEW);
            Image = SkinManager.CurrentSkin.Icons.CashGuard;

            lblInfo.Text = Localize.Text(Res.CASHGUARD_GIVE_CHANGE_VIEW_INFO_LBL);
            lblIntroducedLbl.Text = Localize.Text(Res.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL);
            btnCancel.Text = Localize.Text(ResCommon.CANCEL_BTN); ;
            btnOk.Text = Localize.Text(ResCommon.OK_BTN);
            btnOk.Image = SkinManager.CurrentSkin.Icons.OK;
            btnCancel.Image = SkinManager.CurrentSkin.Icons.Cancel;
        }


        /// <summary>
        /// Runs on the UI thread through UIThreadChecker and formats the amount via
        /// Currency.ToEuros. OK is enabled only while the reported status is Idle. DoEvents
        /// processes pending window messages before the callback returns.
        /// </summary>
        protected override void OnHandle(CashGuardStatus status, int amount)
        {
            UIThreadChecker.Invoke(() =>
            {
                IntroducedAmount = amount;
                lblIntroducedAmount.Text = Currency.ToCurrencyAndSymbolString(Currency.ToEuros(IntroducedAmount));
                btnOk.Enabled = status == CashGuardStatus.Idle;
                Application.DoEvents();
            });

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                cg.DisablePayinCG();
                cg.ChangeCG();
                // DialogResult is set last, so it is reached only when both calls return without
                // throwing. Setting it on a modal form closes the form.
                DialogResult = DialogResult.OK;
            });

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                cg.DisablePayinCG();
                cg.RegretCG();
                // As with OK, the dialog result is reached only after pay-in is disabled and the
                // rollback call returns normally.
                DialogResult = DialogResult.Cancel;
            });
        }
    }
}
