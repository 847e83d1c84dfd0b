/*
 * Opens a GiveChangeView with fourteen denominations and finds three of its count boxes by name.
 * It types into them, clicks the clear button, and checks that each box shows what it showed
 * before typing.
 */
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class GiveChangeViewTests
    {
        [Fact]
        public void Clear_sets_back_every_count_the_cashier_typed()
        {
            // Each DenominationStatus is built with 0 and 10 as its second and third arguments,
            // and the view is given 0m as its amount.
            var statuses = new[] { 200m, 100m, 50m, 20m, 10m, 5m, 2m, 1m, 0.50m, 0.20m, 0.10m, 0.05m, 0.02m, 0.01m }
                .Select(value => new DenominationStatus(value, 0, 10)).ToArray();
            using (var view = new GiveChangeView(statuses, 0m))
            {
                view.Show();
                // Find searches child controls as well, and Single fails the test unless exactly
                // one control has each name.
                var boxes = new[] { "ntxt200", "ntxt5", "ntxt001" }.Select(name => view.Controls.Find(name, true).Single()).ToArray();
                var before = boxes.Select(box => box.Text).ToArray();
                foreach (var box in boxes)
                {
                    box.Text = "2";
                }

                ((Button)view.Controls.Find("btnClear", true).Single()).PerformClick();

                // The comparison is with the text shown at first, not with a fixed value, so the
                // test does not depend on what the view first fills in.
                Assert.Equal(before, boxes.Select(box => box.Text));
            }
        }
    }
}
