/*
 * Shows modal message dialogs for CashGuard. The private constructor builds the form, and each
 * static method creates one, sets its title, icon and message, shows it and disposes of it.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    public partial class MessageView : PopupForm
    {
        private MessageView()
        {
            InitializeComponent();
            Image = SkinManager.CurrentSkin.Icons.CashGuard;
            btnClose.Image = SkinManager.CurrentSkin.Icons.OK;
        }

        public static void ShowError(string message)
        {
            UIThreadChecker.Invoke(() =>
            {
                // The whole create, show and dispose sequence runs inside UIThreadChecker.Invoke.
                // The using block disposes the form once ShowOwnedDialog returns.
                using (MessageView dlg = new MessageView())
                {
                    dlg.Text = Localize.Text(ResCommon.ERROR);
                    dlg.Image = SkinManager.CurrentSkin.Icons.Error;
                    dlg.lblMessage.Text = message;
                    dlg.ShowOwnedDialog();
                }
            });
        }

        public static void ShowInfo(string message)
        {
            UIThreadChecker.Invoke(() =>
            {
                using (MessageView dlg = new MessageView())
                {
                    // This matches ShowError but uses the warning title and the CashGuard icon,
                    // which the constructor had already set.
                    dlg.Text = Localize.Text(ResCommon.WARNING);
                    dlg.Image = SkinManager.CurrentSkin.Icons.CashGuard;
                    dlg.lblMessage.Text = message;
                    dlg.ShowOwnedDialog();
                }
            });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and returns OK to ShowOwnedDialog's
            // caller.
            DialogResult = DialogResult.OK;
        }
    }
}
