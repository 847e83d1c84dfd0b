/*
 * A close-day dialog that collects one non-negative number and closes with OK only when that
 * number parses in the current culture. Callers set DefaultQuantity and AllowEditQuantity before
 * showing it and read Quantity afterwards. The view itself does nothing with the value.
 */
using System.Globalization;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Asks for the change to leave in the machine when the day is closed; the rest is collected.
    /// </summary>
    public class CloseDayView : PopupForm
    {
        private readonly NumericTextBox txtQuantity;

        public CloseDayView()
        {
            CashInfinityScreen.Size(this, 463, 220);
            Text = Localize.Text(Res.Web.CLOSE_DAY_BTN);
            Image = SkinManager.CurrentSkin.Icons.CloseDay;
            txtQuantity = new NumericTextBox { AllowNegative = false, Location = new System.Drawing.Point(20, 100), Size = new System.Drawing.Size(423, 26), Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold), TextAlign = HorizontalAlignment.Right };
            Controls.Add(txtQuantity);
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.CANCEL_BTN), SkinManager.CurrentSkin.Icons.Cancel, () => DialogResult = DialogResult.Cancel);
            // Text that does not parse leaves the dialog open with no message. Cancel always
            // closes it.
            CashInfinityScreen.AddButton(this, 1, Localize.Text(ResCommon.OK_BTN), SkinManager.CurrentSkin.Icons.OK, () =>
            {
                if (decimal.TryParse(txtQuantity.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out _))
                {
                    DialogResult = DialogResult.OK;
                }
            });
        }

        public bool AllowEditQuantity
        {
            // Maps onto the text box's ReadOnly flag, inverted, so false shows DefaultQuantity
            // without letting it be changed.
            get => !txtQuantity.ReadOnly;
            set => txtQuantity.ReadOnly = !value;
        }

        public string DefaultQuantity
        {
            get => txtQuantity.Text;
            set => txtQuantity.Text = value;
        }

        /// <summary>
        /// Parses again on every read and gives 0 for text that does not parse, such as an empty
        /// box.
        /// </summary>
        public decimal Quantity => decimal.TryParse(txtQuantity.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var quantity) ? quantity : 0m;
    }
}
