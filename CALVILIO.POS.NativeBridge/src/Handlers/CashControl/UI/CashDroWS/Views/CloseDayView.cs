using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

/// <summary>
/// Shown, not modal, while the day is closed: it tells each step, and its OK button (shown when
/// a step waits for the user) says the step is done.
/// </summary>
public class CloseDayView : PopupForm
{
    private readonly Label lblMessage;
    private readonly CALVILIO.UI.SkinnableControls.Button btnOk;

    public CloseDayView()
    {
        CashDroScreen.Size(this, 485, 220);
        Text = Localize.Text(Res.Web.CLOSE_DAY_BTN);
        Image = SkinManager.CurrentSkin.Icons.CloseDay;
        lblMessage = CashDroScreen.AddLabel(this, 84, 60, 12F, System.Drawing.FontStyle.Bold);
        btnOk = CashDroScreen.AddButton(this, 0, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () => IsCompleted = true);
        btnOk.Visible = false;
    }

    public bool IsCompleted { get; private set; }

    public bool OkButtonVisible
    {
        get => btnOk.Visible;
        set => btnOk.Visible = value;
    }

    public void ShowMessage(string message)
    {
        lblMessage.Text = message;
        Refresh();
    }
}
