/*
 * A CashInfinity dialog, built in code through CashInfinityScreen, that shows how much cash has
 * been put in and a status line. It never closes itself: Cancel and OK only raise OnCancel and
 * OnSaveChange inside InTryCatch, and their subscribers decide what follows. Callers feed in
 * amounts through UpdateDepositAmount and status text through UpdateStatus. Both of these update
 * the controls on the UI thread.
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
    /// Shown while cash is put into the machine (as change, or to be changed); accepting keeps it,
    /// cancelling hands it back. Nothing can be accepted before some cash is in, unless allowed.
    /// </summary>
    public class AddChangeView : CashInfinityView
    {
        private readonly Label lblInfo;
        private readonly Label lblDeposited;
        private readonly Label lblStatus;
        private readonly CALVILIO.UI.SkinnableControls.Button btnOk;

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action OnCancel = delegate { };

        public event Action OnSaveChange = delegate { };

        public AddChangeView()
        {
            CashInfinityScreen.Size(this, 485, 260);
            Text = Localize.Text(Res.Web.CASHINFINITY_ADD_CHANGE_VIEW);
            Image = SkinManager.CurrentSkin.Icons.CashInfinity;
            lblInfo = CashInfinityScreen.AddLabel(this, 84, 30);
            lblInfo.Text = Localize.Text(Res.Web.CASHINFINITY_ADD_CHANGE_VIEW_INFO_LBL);
            lblDeposited = CashInfinityScreen.AddLabel(this, 120, 30, 12F, System.Drawing.FontStyle.Bold);
            lblStatus = CashInfinityScreen.AddLabel(this, 156, 30);
            // Index 0 places Cancel at the right edge, and index 1 places OK to its left.
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.CANCEL_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => InTryCatch(() => OnCancel()));
            btnOk = CashInfinityScreen.AddButton(this, 1, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () => InTryCatch(() => OnSaveChange()));
            // Load resets the amount to 0. When AllowZeroIntroducedAmount is false, this keeps OK
            // disabled until some cash is reported.
            Load += (x, y) => UpdateDepositAmount(0m);
        }

        /// <summary>
        /// Read only inside UpdateDepositAmount, so set it before the form loads or before the next
        /// amount update.
        /// </summary>
        public bool AllowZeroIntroducedAmount { get; set; }

        public decimal IntroducedAmount { get; private set; }

        public string Info
        {
            get => lblInfo.Text;
            set => lblInfo.Text = value;
        }

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        public void UpdateDepositAmount(decimal amount)
        {
            UIThreadChecker.Invoke(() =>
            {
                IntroducedAmount = amount;
                lblDeposited.Text = Localize.Text(Res.Web.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL) + " " + Currency.ToCurrencyAndSymbolString(amount);
                // With AllowZeroIntroducedAmount false, an amount of 0 disables OK and 0.50
                // enables it.
                btnOk.Enabled = AllowZeroIntroducedAmount || amount > 0;
            });
        }

        public void UpdateStatus(string status)
        {
            UIThreadChecker.Invoke(() => lblStatus.Text = status);
        }
    }
}
