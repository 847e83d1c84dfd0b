/*
 * A popup that lists warning texts, one per line, and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Lists the denominations whose level the machine reports as a warning.
    /// </summary>
    public class WarningView : PopupForm
    {
        private readonly Label lblWarnings;

        public WarningView()
        {
            CashInfinityScreen.Size(this, 463, 301);
            Text = Localize.Text(ResCommon.WARNING);
            Image = SkinManager.CurrentSkin.Icons.CashControlStatusWarning;
            lblWarnings = CashInfinityScreen.AddLabel(this, 84, 149, 12F, System.Drawing.FontStyle.Bold);
            // Setting DialogResult closes the dialog when it is shown modally.
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () => DialogResult = DialogResult.OK);
        }

        /// <summary>
        /// Each call replaces the whole text, and an empty sequence leaves the label blank. The
        /// label is set directly, so call this before the dialog is shown.
        /// </summary>
        public void BindTo(IEnumerable<string> warnings)
        {
            lblWarnings.Text = string.Join(global::System.Environment.NewLine, warnings);
        }
    }
}
