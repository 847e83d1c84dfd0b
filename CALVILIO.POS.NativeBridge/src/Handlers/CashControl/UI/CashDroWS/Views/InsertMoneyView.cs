/*
 * Displays a message and the running amount of cash put in, both set by the caller through Message
 * and IntroducedAmount. The OK button only sets IsCompleted, so the caller has to poll it and
 * close the form itself.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

/// <summary>
/// Shown, not modal, while cash is put into the machine; the user says when all of it is in.
/// </summary>
public class InsertMoneyView : PopupForm
{
    private readonly Label lblMessage;
    private readonly Label lblIntroduced;
    private decimal introducedAmount;

    public InsertMoneyView()
    {
        CashDroScreen.Size(this, 485, 220);
        Text = Localize.Text(Res.Web.CASHINFINITY_ADD_CHANGE_VIEW);
        lblMessage = CashDroScreen.AddLabel(this, 84, 30);
        lblIntroduced = CashDroScreen.AddLabel(this, 120, 30, 12F, System.Drawing.FontStyle.Bold);
        CashDroScreen.AddButton(this, 0, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () => IsCompleted = true);
        // Set through the property so that the introduced-amount line shows a zero amount from the
        // start instead of a blank label.
        IntroducedAmount = 0m;
    }

    public bool IsCompleted { get; private set; }

    public string Message
    {
        get => lblMessage.Text;
        set => lblMessage.Text = value;
    }

    public decimal IntroducedAmount
    {
        get => introducedAmount;
        set
        {
            // Each assignment rewrites the label as the localized caption followed by the
            // formatted amount.
            introducedAmount = value;
            lblIntroduced.Text = Localize.Text(Res.Web.CASHGUARD_GIVE_CHANGE_VIEW_INTRODUCED_AMOUNT_LBL) + " " + Currency.ToCurrencyAndSymbolString(value);
        }
    }
}
