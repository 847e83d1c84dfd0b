using System.Linq;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using Xunit;

namespace CALVILIO.POS.ApplicationCore.Tests
{
    public class MapClipartServiceTests
    {
        [Fact]
        public void Table_cliparts_leave_out_the_busy_and_pre_bill_variants_unless_they_are_asked_for()
        {
            var service = new MapClipartService();

            var withStatus = service.GetTables(true).Select(x => x.Name).ToList();
            var withoutStatus = service.GetTables(false).ToList();

            Assert.Contains("_Table00_bs", withStatus);
            Assert.Contains("_Table00_pr", withStatus);
            Assert.Contains("_Table00", withoutStatus.Select(x => x.Name));
            Assert.DoesNotContain(withoutStatus, x => x.Name.EndsWith("_bs") || x.Name.EndsWith("_pr"));
            Assert.All(withoutStatus, x => Assert.False(x.Size.IsEmpty));
        }
    }
}
