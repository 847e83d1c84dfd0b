/*
 * Shows the machine's currency levels as a table with a grand total. The constructor builds the
 * layout once, and BindTo can be called again with fresh data, each call replacing every row and
 * the total.
 */
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

/// <summary>
/// The machine's pieces per denomination, in the recycler and in the cassette, and the amounts
/// they make.
/// </summary>
public class CurrencyLevelsView : PopupForm
{
    private readonly ListView lstLevels;
    private readonly Label lblTotal;

    public CurrencyLevelsView()
    {
        CashDroScreen.Size(this, 485, 420);
        Text = Localize.Text(Res.Web.SHOW_CASH_CONTROL_STATUS_BTN);
        Image = SkinManager.CurrentSkin.Icons.CashControlStatus;
        lstLevels = new ListView { View = View.Details, Location = new System.Drawing.Point(20, 84), Size = new System.Drawing.Size(445, 230), FullRowSelect = true };
        // Four right-aligned columns of 105 pixels, 420 in all, fit inside the 445-wide list, and
        // their headers are blank.
        foreach (var column in new[] { "", "", "", "" })
        {
            lstLevels.Columns.Add(column, 105, HorizontalAlignment.Right);
        }
        Controls.Add(lstLevels);
        lblTotal = CashDroScreen.AddLabel(this, 322, 30, 12F, System.Drawing.FontStyle.Bold);
        CashDroScreen.AddButton(this, 0, Localize.Text(ResCommon.CLOSE_BTN), SkinManager.CurrentSkin.Icons.OK, () => DialogResult = DialogResult.OK);
    }

    public void BindTo(CurrencyLevel[] levels)
    {
        lstLevels.Items.Clear();
        // Rows come out in ascending denomination whatever order the array arrives in, and an
        // empty array leaves the list empty and the total at zero.
        foreach (var level in levels.OrderBy(x => x.Denomination))
        {
            // The column order is denomination, recycler count, cassette count, then the amount
            // for that denomination.
            lstLevels.Items.Add(new ListViewItem(new[]
            {
                Currency.ToCurrencyAndSymbolString(level.Denomination),
                level.RecyclerLevel.ToString(),
                level.CassetteLevel.ToString(),
                Currency.ToCurrencyAndSymbolString(level.TotalAmount)
            }));
        }
        // The total sums TotalAmount over every level, so it equals the last column added up.
        lblTotal.Text = Currency.ToCurrencyAndSymbolString(levels.Sum(x => x.TotalAmount));
    }
}
