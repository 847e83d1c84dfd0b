/*
 * A close-of-day dialog for the CashGuard machine. The constructor puts the given total both in
 * the message and in the amount box. The OK handler parses the box and passes a positive amount to
 * the withdraw callback, then closes with OK. If the withdrawal throws a CashControlException, the
 * error is shown and the dialog stays open, so the user can change the amount or cancel.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    /// <summary>
    /// Closes the day: shows the cash the machine holds and pays out the amount typed (all of it
    /// unless changed), leaving the rest as change for the next day.
    /// </summary>
    public partial class CloseDayView : PopupForm
    {
        private readonly CashGuardIntegration cg;
        private readonly Action<decimal> withdraw;

        public CloseDayView(decimal totalAmount, CashGuardIntegration cg, Action<decimal> withdraw)
        {
            InitializeComponent();

            this.cg = cg;
            this.withdraw = withdraw;

            Text = Localize.Text(Res.Web.CLOSE_DAY_BTN);
            Image = SkinManager.CurrentSkin.Icons.CashGuard;
            lblMessage.Text = Localize.Text(Res.Msg.MSG_CASHGUARD_STATUS, totalAmount);
            // The amount uses the currency's decimal digits and the current culture. With two
            // digits, "F2" turns 150.5 into "150.50", which btnClose_Click parses back with the
            // same culture.
            txtAmount.Text = totalAmount.ToString("F" + Currency.DecimalDigits, CultureInfo.CurrentCulture);
            btnClose.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnClose.Image = SkinManager.CurrentSkin.Icons.OK;
            btnCancel.Image = SkinManager.CurrentSkin.Icons.Cancel;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Text that does not parse, or a negative amount, does nothing: the dialog stays open
            // and no message is shown.
            if (!decimal.TryParse(txtAmount.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var amount) || amount < 0)
            {
                return;
            }

            try
            {
                // Zero closes the day without calling withdraw, so nothing is paid out.
                if (amount > 0)
                {
                    withdraw(amount);
                }
                // This line is reached only after withdraw returns, so a failed withdrawal never
                // closes the form.
                DialogResult = DialogResult.OK;
            }
            catch (CashControlException ex)
            {
                MessageView.ShowError(ex.ToErrorMessage());
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
