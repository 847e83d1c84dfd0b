/*
 * Shows the amount due and the amount put in so far, both pushed in by the caller through
 * TotalAmount and IntroducedAmount. The cancel button only raises IsCancelled, which leaves the
 * caller to stop the operation and close the form.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

/// <summary>
/// Shown, not modal, while the machine takes a payment or pays a refund; the caller polls the
/// machine and reads whether the user cancelled.
/// </summary>
public class PaymentView : PopupForm
{
    private readonly Label lblTotal;
    private readonly Label lblIntroduced;
    private decimal totalAmount;
    private decimal introducedAmount;

    public PaymentView()
    {
        CashDroScreen.Size(this, 485, 220);
        Text = Localize.Text(Res.Web.DO_QUICK_PAYMENT_ACTION_BTN);
        // Stays blank until TotalAmount is first assigned, because the constructor sets no amount.
        lblTotal = CashDroScreen.AddLabel(this, 84, 30, 14F, System.Drawing.FontStyle.Bold);
        lblIntroduced = CashDroScreen.AddLabel(this, 120, 30, 12F, System.Drawing.FontStyle.Bold);
        CashDroScreen.AddButton(this, 0, Localize.Text(ResCommon.CANCEL_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => IsCancelled = true);
    }

    public bool IsRefund { get; set; }

    /// <summary>
    /// Once the button sets it, nothing in this class sets it back to false.
    /// </summary>
    public bool IsCancelled { get; private set; }

    public decimal TotalAmount
    {
        get => totalAmount;
        set
        {
            totalAmount = value;
            lblTotal.Text = Currency.ToCurrencyAndSymbolString(value);
        }
    }

    public decimal IntroducedAmount
    {
        get => introducedAmount;
        set
        {
            // Unlike the total line, which shows only the amount, this line puts the localized
            // caption before the formatted amount.
            introducedAmount = value;
            lblIntroduced.Text = Localize.Text(Res.Web.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL) + " " + Currency.ToCurrencyAndSymbolString(value);
        }
    }
}
