/*
 * Runs two hub downgrade steps on hand-built DataSets and checks how each one rewrites a column
 * into the shape an older schema expects.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class HubDowngradeTests
    {
        [Fact]
        public void Downgrading_kitchen_displays_turns_the_print_mode_back_into_the_print_on_complete_flag()
        {
            var data = new DataSet();
            var table = data.Tables.Add("KitchenDisplay");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("PrintMode", typeof(int));
            // PrintMode values 0, 1 and 2 become false, true and false, so only mode 1 maps to
            // PrintOnComplete and the PrintMode column itself is dropped.
            table.Rows.Add(1, 0);
            table.Rows.Add(2, 1);
            table.Rows.Add(3, 2);

            new Downgrade_750_0_0().ApplyTo(data);

            Assert.False(table.Columns.Contains("PrintMode"));
            Assert.Equal(new[] { false, true, false }, table.Rows.Cast<DataRow>().Select(r => (bool)r["PrintOnComplete"]));
        }

        [Fact]
        public void Downgrading_tickets_splits_the_minimum_amount_among_companions_and_gives_zero_without_companions()
        {
            var data = new DataSet();
            var table = data.Tables.Add("Ticket");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("MinRequiredAmount", typeof(decimal));
            table.Columns.Add("TableCompanions", typeof(int));
            // Row 1 splits 10 among 4 companions, giving 2.5. Row 2 has zero companions and must
            // get 0 instead of a division by zero.
            table.Rows.Add(1, 10m, 4);
            table.Rows.Add(2, 10m, 0);

            new Downgrade_700_0_0().ApplyTo(data);

            Assert.Equal(new[] { 2.5m, 0m }, table.Rows.Cast<DataRow>().Select(r => (decimal)r["MinTableCompanionAmount"]));
        }
    }
}
