/*
 * A payment popup with three labels laid out by CashInfinityScreen: the amount due, fixed at
 * construction; the amount put in so far; and the machine's status. The caller subscribes to
 * OnCancel and pushes updates through UpdateDepositAmount and UpdateStatus.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Shown while the machine takes a payment: the amount to pay, what has been put in so far and
    /// the machine's status; cancelling is the caller's.
    /// </summary>
    public class PaymentView : CashInfinityView
    {
        private readonly Label lblDeposited;
        private readonly Label lblStatus;

        /// <summary>
        /// It starts with an empty handler, so raising it never meets a null delegate, even when
        /// nothing has subscribed.
        /// </summary>
        public event Action OnCancel = delegate { };

        public PaymentView(decimal quantity)
        {
            CashInfinityScreen.Size(this, 485, 260);
            Text = Localize.Text(Res.Web.DO_QUICK_PAYMENT_ACTION_BTN);
            Image = SkinManager.CurrentSkin.Icons.CashInfinity;
            // The amount due is not kept in a field, because it never changes after construction.
            CashInfinityScreen.AddLabel(this, 84, 30, 14F, System.Drawing.FontStyle.Bold).Text = Currency.ToCurrencyAndSymbolString(quantity);
            lblDeposited = CashInfinityScreen.AddLabel(this, 120, 30, 12F, System.Drawing.FontStyle.Bold);
            lblStatus = CashInfinityScreen.AddLabel(this, 156, 30);
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.CANCEL_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => InTryCatch(() => OnCancel()));
            // The deposited label is filled from the start, so it shows its prefix with a zero
            // amount before any money goes in.
            UpdateDepositAmount(0m);
        }

        public void UpdateDepositAmount(decimal amount)
        {
            UIThreadChecker.Invoke(() => lblDeposited.Text = Localize.Text(Res.Web.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL) + " " + Currency.ToCurrencyAndSymbolString(amount));
        }

        public void UpdateStatus(string status)
        {
            UIThreadChecker.Invoke(() => lblStatus.Text = status);
        }
    }
}
