/*
 * A read-only list of the machine's denominations. BindTo replaces the rows with one per
 * DenominationStatus and shows the sum of their TotalAmount in the bold label below. The single
 * button only closes the dialog with OK.
 */
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// The machine's pieces per denomination: those it can give as change, those in the drawer and
    /// the amounts they make.
    /// </summary>
    public class DenominationStatusView : CashInfinityView
    {
        private readonly ListView lstDenominations;
        private readonly Label lblTotal;

        public DenominationStatusView()
        {
            CashInfinityScreen.Size(this, 485, 420);
            Text = Localize.Text(Res.Web.SHOW_CASH_CONTROL_STATUS_BTN);
            Image = SkinManager.CurrentSkin.Icons.CashControlStatus;
            lstDenominations = new ListView { View = View.Details, Location = new System.Drawing.Point(20, 84), Size = new System.Drawing.Size(445, 230), FullRowSelect = true };
            // Four right-aligned columns of 105 pixels with empty headers. Each row fills them
            // with the value, change pieces, drawer pieces and total, in that order.
            foreach (var column in new[] { "", "", "", "" })
            {
                lstDenominations.Columns.Add(column, 105, HorizontalAlignment.Right);
            }
            Controls.Add(lstDenominations);
            lblTotal = CashInfinityScreen.AddLabel(this, 322, 30, 12F, System.Drawing.FontStyle.Bold);
            CashInfinityScreen.AddButton(this, 0, Localize.Text(ResCommon.CLOSE_BTN), SkinManager.CurrentSkin.Icons.OK, () => DialogResult = DialogResult.OK);
        }

        public void BindTo(DenominationStatus[] denominations)
        {
            // Clearing first makes BindTo a full refresh, so calling it again does not duplicate
            // rows.
            lstDenominations.Items.Clear();
            foreach (var d in denominations)
            {
                lstDenominations.Items.Add(new ListViewItem(new[]
                {
                    Currency.ToCurrencyAndSymbolString(d.Value),
                    d.ChangePieces.ToString(),
                    d.DrawerPieces.ToString(),
                    Currency.ToCurrencyAndSymbolString(d.TotalAmount)
                }));
            }
            // An empty array sums to 0, so the total then shows zero.
            lblTotal.Text = Currency.ToCurrencyAndSymbolString(denominations.Sum(x => x.TotalAmount));
        }
    }
}
