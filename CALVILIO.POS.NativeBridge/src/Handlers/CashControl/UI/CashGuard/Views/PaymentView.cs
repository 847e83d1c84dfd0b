/*
 * A CashGuard payment dialog that works in the integer amounts the machine reports, using
 * Currency.ToEuros only for display. The base class reports status and the amount put in through
 * OnHandle. OnHandle records the amount and enables OK only when the machine is idle and the
 * amount covers the price. OK stops pay-in, deposits the cash, dispenses any excess and passes the
 * collected amount to onSuccess. Cancel stops pay-in and calls RegretCG. Each handler sets
 * DialogResult only after its machine calls return, inside InTryCatch.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.UI.SkinnableControls;
using Res = CALVILIO.POS.Common.Localization.Res.Web;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    /// <summary>
    /// Takes a cash payment: the customer puts cash in until it covers the amount to pay; accepting
    /// keeps it and pays the change back.
    /// </summary>
    public partial class PaymentView : CashGuardView
    {
        /// <summary>
        /// The price, in the same integer unit as the amounts OnHandle receives, so the two can be
        /// compared and subtracted directly.
        /// </summary>
        private readonly int amountToPay;
        private readonly Action<CashControlResult> onSuccess;

        /// <summary>
        /// The last amount reported by OnHandle. The OK handler uses it both for the change and for
        /// the reported result.
        /// </summary>
        private int IntroducedAmount { get; set; }

        public PaymentView(int amountToPay, CashGuardIntegration cg, Action<CashControlResult> onSuccess) : base(cg)
        {
            InitializeComponent();

            this.amountToPay = amountToPay;
            this.onSuccess = onSuccess;

            Text = Localize.Text(Res.DO_QUICK_PAYMENT_ACTION_BTN);
            Image = SkinManager.CurrentSkin.Icons.CashGuard;

            lblInfo.Text = Currency.ToCurrencyAndSymbolString(Currency.ToEuros(amountToPay));
            lblIntroducedLbl.Text = Localize.Text(Res.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL);
            lblIntroducedAmount.Text = Currency.ToCurrencyAndSymbolString(0m);
            btnCancel.Text = Localize.Text(ResCommon.CANCEL_BTN);
            btnOk.Text = Localize.Text(ResCommon.OK_BTN);
            btnOk.Image = SkinManager.CurrentSkin.Icons.OK;
            btnCancel.Image = SkinManager.CurrentSkin.Icons.Cancel;
            // OK stays disabled until OnHandle reports enough cash while the machine is idle.
            btnOk.Enabled = false;
        }

        protected override void OnHandle(CashGuardStatus status, int amount)
        {
            // The update goes through UIThreadChecker.Invoke so the label and button are changed
            // on the UI thread, whichever thread reports the status.
            UIThreadChecker.Invoke(() =>
            {
                IntroducedAmount = amount;
                lblIntroducedAmount.Text = Currency.ToCurrencyAndSymbolString(Currency.ToEuros(IntroducedAmount));
                // The payment can be accepted once the machine is idle and holds enough cash.
                btnOk.Enabled = status == CashGuardStatus.Idle && IntroducedAmount >= amountToPay;
                // Pumps pending window messages so the new amount and button state are painted at
                // once.
                Application.DoEvents();
            });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                // Pay-in is switched off before the deposit, so the change below is worked out
                // from the last reported amount.
                cg.DisablePayinCG();
                cg.DepositCG();
                // With 1250 to pay and 2000 put in, 750 is dispensed. An exact amount gives 0, and
                // nothing is dispensed.
                var change = IntroducedAmount - amountToPay;
                if (change > 0)
                {
                    // Each dispense gets a new GUID string as its identifier.
                    cg.DispenseCG(change, Guid.NewGuid().ToString());
                }
                // The collected amount is what the customer put in; the change is worked out from
                // it by the caller.
                onSuccess(new CashControlResult(Currency.ToEuros(IntroducedAmount)));
                // This line is reached only if every call above returned without throwing, so a
                // failure leaves the dialog open.
                DialogResult = DialogResult.OK;
            });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            InTryCatch(() =>
            {
                cg.DisablePayinCG();
                // Pay-in is stopped before RegretCG is called, so no cash arrives after it.
                cg.RegretCG();
                DialogResult = DialogResult.Cancel;
            });
        }
    }
}
