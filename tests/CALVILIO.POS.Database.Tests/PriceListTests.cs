/*
 * Saves price lists in one unit of work and queries them through NHPriceListRepository in another.
 * FindPrice gives the main and add-in prices set for a sale format id, and nothing for an id
 * without a price. CanDelete is false for a list that a saved customer refers to. The same
 * repository instance is reused across units of work.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Persistence.Repositories;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>NHPriceListRepository: prices found by list and sale format, and its delete check.</summary>
    [Collection(DatabaseCollection.Name)]
    public class PriceListTests
    {
        private readonly NHPriceListRepository repository = new NHPriceListRepository();

        [Fact]
        public void A_saved_price_list_gives_the_price_it_sets_for_a_sale_format_and_none_for_others()
        {
            var id = Persist.InUnitOfWork(() =>
            {
                var priceList = new PriceList("Terraza", TicketType.VatIncluded);
                // The price is set for sale format id 7, with main 2.5 and add-in 1; format 8 gets
                // no price.
                priceList.SetPrice(7, 0.5m, new Prices(main: 2.5m, addin: 1m), null);
                repository.Save(priceList);
                return priceList.Id;
            });

            Persist.InUnitOfWork(() =>
            {
                var price = repository.FindPrice(id, 7);
                Assert.True(price.HasValue);
                Assert.Equal(2.5m, price.Value[SaleFormatRole.Main]);
                Assert.Equal(1m, price.Value[SaleFormatRole.Addin]);
                // A sale format id with no price gives an empty result, not an error.
                Assert.False(repository.FindPrice(id, 8).HasValue);
                return 0;
            });
        }

        [Fact]
        public void A_price_list_that_a_customer_uses_cannot_be_deleted()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                var used = new PriceList("Socios", TicketType.VatIncluded);
                var free = new PriceList("Libre", TicketType.VatIncluded);
                repository.Save(used);
                repository.Save(free);
                // Only the Socios list is referenced, by this customer; Libre stays unreferenced.
                new NHCustomerRepository().Save(new Customer("Cliente", "B1", new Address()) { PriceList = used });
                return new[] { used.Id, free.Id };
            });

            Persist.InUnitOfWork(() =>
            {
                Assert.False(repository.CanDelete(ids[0]));
                Assert.True(repository.CanDelete(ids[1]));
                return 0;
            });
        }
    }
}
