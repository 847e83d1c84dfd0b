using System;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Shows an error the machine reported and the page that tells how to recover from it; the
    /// user may reset the machine, and closes the screen once the problem is solved.
    /// </summary>
    public class ErrorView : CashInfinityView
    {
        private readonly Label lblError;
        private readonly Label lblRecovery;

        public event Action OnClose = delegate { };

        public event Action OnReset = delegate { };

        public ErrorView()
        {
            CashInfinityScreen.Size(this, 463, 301);
            Text = Localize.Text(ResCommon.ERROR);
            Image = SkinManager.CurrentSkin.Icons.Error;
            lblError = CashInfinityScreen.AddLabel(this, 84, 100, 12F, System.Drawing.FontStyle.Bold);
            lblRecovery = CashInfinityScreen.AddLabel(this, 190, 40);
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.CLOSE_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => OnClose());
            CashInfinityScreen.AddButton(this, 1, Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS_RESET), SkinManager.CurrentSkin.Icons.OK, () => InTryCatch(() => OnReset()));
        }

        public void ShowError(string errorCode, string recoverUrl)
        {
            lblError.Text = "[" + errorCode + "] " + DeviceStatus.GetErrorDescription(errorCode);
            lblRecovery.Text = recoverUrl;
        }
    }
}
