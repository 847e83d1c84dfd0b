/*
 * Modal message and yes/no boxes. The public statics go through Ask, which builds the view, shows
 * it as an owned dialog on the UI thread and returns its result. Because the constructor is
 * private, every box is shown this way and disposed afterwards.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// The CashInfinity message and question boxes, shown on the UI thread.
    /// </summary>
    public class MessageView : PopupForm
    {
        private MessageView(string title, string message, bool yesNo)
        {
            CashInfinityScreen.Size(this, 463, 301);
            Text = title;
            Image = SkinManager.CurrentSkin.Icons.CashInfinity;
            CashInfinityScreen.AddLabel(this, 84, 149, 12F, System.Drawing.FontStyle.Bold).Text = message;
            if (yesNo)
            {
                // No is index 0 at the right edge, and Yes is index 1 to its left.
                CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.NO_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => DialogResult = DialogResult.No);
                CashInfinityScreen.AddButton(this, 1, Localize.Text(ResCommon.YES_BTN), SkinManager.CurrentSkin.Icons.OK, () => DialogResult = DialogResult.Yes);
            }
            else
            {
                CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () => DialogResult = DialogResult.OK);
            }
        }

        public static void ShowInfo(string message)
        {
            // The result is dropped, since an info box offers only OK.
            Ask(Localize.Text(ResCommon.WARNING), message, false);
        }

        public static DialogResult ShowYesNo(string message)
        {
            return Ask(Localize.Text(ResCommon.WARNING), message, true);
        }

        private static DialogResult Ask(string title, string message, bool yesNo)
        {
            // The lambda assigns result, and Ask reads it after Invoke returns. If the lambda
            // never runs, Ask returns None.
            var result = DialogResult.None;
            UIThreadChecker.Invoke(() =>
            {
                // The using statement disposes the form once the dialog has closed.
                using (var view = new MessageView(title, message, yesNo))
                {
                    result = CALVILIO.POS.ApplicationCore.UI.Controls.ViewExtensions.ShowOwnedDialog(view);
                }
            });
            return result;
        }
    }
}
