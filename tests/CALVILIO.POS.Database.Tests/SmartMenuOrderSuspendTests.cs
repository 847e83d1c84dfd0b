/*
 * Checks the per-sale-center suspension of table ordering on the shared test database. Two centers
 * are saved, one is suspended, the single-center and global queries are checked, and then
 * ResumeAll is checked. Every service call runs in its own unit of work, so each read sees what
 * the earlier one committed.
 */
using System.Linq;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>Table ordering suspended per sale center (NHSmartMenuOrderSuspendService), on a fresh schema.</summary>
    [Collection(DatabaseCollection.Name)]
    public class SmartMenuOrderSuspendTests
    {
        [Fact]
        public void A_center_without_a_status_is_enabled_and_resume_all_enables_a_suspended_one_keeping_its_message()
        {
            var service = new NHSmartMenuOrderSuspendService();
            // The price list is saved before the centers that refer to it. Only the new ids are
            // returned, for use in later units of work.
            var ids = Persist.InUnitOfWork(() =>
            {
                var priceList = new PriceList("Terraza", TicketType.VatIncluded);
                new NHPriceListRepository().Save(priceList);
                var centers = new[] { new SaleCenter("Terraza", priceList, new InactivityConfiguration()), new SaleCenter("Barra", priceList, new InactivityConfiguration()) };
                centers.ToList().ForEach(new NHSaleCenterRepository().Save);
                return centers.Select(x => x.Id).ToArray();
            });
            // Results are narrowed to the new ids, since other tests in the collection may have
            // left sale centers behind. A center with no stored status must read as enabled.
            Assert.All(Persist.InUnitOfWork(() => service.GetTableOrderStatus()).Where(x => ids.Contains(x.SaleCenterId)), x => Assert.True(x.Enabled));

            // InUnitOfWork takes a function, so the void call is wrapped in a lambda that returns
            // 0.
            Persist.InUnitOfWork(() => { service.SuspendOrResumeTableOrder(new[] { new TableOrderSaleCenterStatus(ids[0], "Terraza", false, "Cerrada") }); return 0; });
            Assert.True(Persist.InUnitOfWork(() => service.IsTableOrderSuspendedFor(ids[0])));
            Assert.False(Persist.InUnitOfWork(() => service.IsTableOrderSuspendedFor(ids[1])));
            // With only one center suspended, the global check still answers false.
            Assert.False(Persist.InUnitOfWork(() => service.IsTableOrderSuspended()));

            Persist.InUnitOfWork(() => { service.ResumeAll(); return 0; });
            var resumed = Persist.InUnitOfWork(() => service.GetTableOrderStatus()).Single(x => x.SaleCenterId == ids[0]);
            Assert.True(resumed.Enabled);
            // ResumeAll enables the center but leaves the message stored at suspension untouched.
            Assert.Equal("Cerrada", resumed.Message);
        }
    }
}
