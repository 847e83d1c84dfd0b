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
            table.Rows.Add(1, 0);
            table.Rows.Add(2, 1);
            table.Rows.Add(3, 2);

            new Downgrade_750_0_0().ApplyTo(data);

            Assert.False(table.Columns.Contains("PrintMode"));
            Assert.Equal(new[] { false, true, false }, table.Rows.Cast<DataRow>().Select(r => (bool)r["PrintOnComplete"]));
        }
    }
}
