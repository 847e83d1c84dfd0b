/*
 * Exercises database objects on a freshly created schema, with each test writing in one
 * Persist.InUnitOfWork call and reading in another. A customer is saved with a main address and a
 * delivery address. The stock of several products is summed up to a given day. A sale format's
 * cost is derived from its product's cost prices. Queued messages are read oldest first and
 * deleted as a batch.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.POS.Server.IntegrationServices;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// What only the migrations made before, on a schema that CreateFrom made: the address location
    /// cache that Customer.SetAddresses clears, the stringToInts function of the stock query, the
    /// Product.AvgCostPrice that the cost price query reads, and the online account's message queue.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class MigrationObjectsTests
    {
        [Fact]
        public void A_customer_with_two_addresses_is_saved_and_read_back()
        {
            var customers = new NHCustomerRepository();
            var id = Persist.InUnitOfWork(() =>
            {
                // As CustomerImporter numbers a new customer.
                var customer = new Customer("Bar Central SL", "B11111111", new Address()).SetIdFromIntegrationServices(customers.GetNextId(Maybe<int>.Empty));
                // SetAddresses takes the location cache, then the main address, then the list of
                // delivery addresses.
                customer.SetAddresses(new NHAddressLocationCache(), new Address("Mayor 1", "Soria", "Soria", "42001"), new[] { new Address("Real 7", "Soria", "Soria", "42002") });
                customers.Save(customer);
                return customer.Id;
            });

            // The main street is put before the delivery streets, so the expected order is main
            // first, then delivery.
            var streets = Persist.InUnitOfWork(() => customers.FindById(id).DeliveryAddresses.Select(x => x.Street).Prepend(customers.FindById(id).Address.Street).ToArray());
            Assert.Equal(new[] { "Mayor 1", "Real 7" }, streets);
        }

        /// <summary>NHMovementDAO sends the product ids to stringToInts as "7, 8".</summary>
        [Fact]
        public void The_stock_of_several_products_adds_up_their_movements_up_to_the_date()
        {
            var movements = new NHMovementDAO();
            var day = new DateTime(2024, 3, 4);
            Persist.InUnitOfWork(() =>
            {
                // Worked totals for 3 on the day: product 7 is 12 + (-2) = 10, and product 8 is 5.
                // The Zumo movement on the next day falls after the date, and the one with 4
                // belongs to another value of that argument, so neither counts.
                movements.AddRange(new[]
                {
                    new Movement(day, 3, MovementSource.Sale(), MovementProduct.From(7, "Agua"), 12m, null, null),
                    new Movement(day, 3, MovementSource.Sale(), MovementProduct.From(7, "Agua"), -2m, null, null),
                    new Movement(day, 3, MovementSource.Sale(), MovementProduct.From(8, "Zumo"), 5m, null, null),
                    new Movement(day.AddDays(1), 3, MovementSource.Sale(), MovementProduct.From(8, "Zumo"), 1m, null, null),
                    new Movement(day, 4, MovementSource.Sale(), MovementProduct.From(8, "Zumo"), 9m, null, null)
                });
                return 0;
            });

            // Stocks are asked for 3 up to the day, for products 7 and 8 only.
            var stocks = Persist.InUnitOfWork(() => movements.GetStocksInSaleUnitFor(3, day, new[] { 7, 8 }));
            Assert.Equal(10m, stocks[7].Get(0, 0));
            Assert.Equal(5m, stocks[8].Get(0, 0));
        }

        /// <summary>As SetProductPricesHandler asks with the stock module on: ratio times the product's mean cost.</summary>
        [Fact]
        public void The_cost_of_a_sale_format_is_its_ratio_times_the_mean_cost_of_its_product()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                var warehouses = new NHWarehouseRepository(new NHPosRepository(), new NHSaleCenterRepository());
                var central = new Warehouse("Central", new Address());
                var bar = new Warehouse("Barra", new Address());
                // The warehouses are saved first, so their ids exist when the product's cost
                // prices are keyed by them.
                warehouses.Save(central);
                warehouses.Save(bar);
                var vat = new Vat(9, "IVA 21", 0.21m, 0m);
                new NHVatRepository().SaveNew(vat);
                // The cost prices are 1 and 2 in the two warehouses, so the mean cost is (1 + 2) /
                // 2 = 1.5.
                var product = new Product("Cerveza") { Vat = vat };
                ((IWithCostPrices)product).SetCostPrice(central.Id, 1m);
                ((IWithCostPrices)product).SetCostPrice(bar.Id, 2m);
                new NHProductRepository(new QueryProvider()).Save(product);
                // The pack's ratio is 6, so its cost is expected to be 6 × 1.5 = 9.
                var pack = SaleFormat.Additional(product, "Pack 6", 6m, true, false, new Style("Pack 6"), new AddinRole[0], 1);
                new NHSaleFormatRepository().Save(pack);
                return pack.Id;
            });

            // Only the pack's format id is asked for, so the result holds a single cost.
            var costs = Persist.InUnitOfWork(() => new NHStockService(new QueryProvider(), null, null).GetSaleFormatCostPrices(new[] { ids }).ToArray());
            Assert.Equal(9m, costs.Single().CostPrice);
        }

        [Fact]
        public void Messages_for_the_online_account_are_queued_read_oldest_first_and_deleted()
        {
            var dao = new NHMessageNotificationDAO();
            Persist.InUnitOfWork(() =>
            {
                // The later message is added first, so oldest-first ordering has to come from
                // CreationDate, not from insertion order.
                dao.Add(new MessageNotification { Subject = "Segundo", CreationDate = new DateTime(2024, 5, 2), Application = "Server", Version = "8.7.3", Content = new byte[] { 2 } });
                dao.Add(new MessageNotification { Subject = "Primero", CreationDate = new DateTime(2024, 5, 1), Application = "Server", Version = "8.7.3", Content = new byte[] { 1 } });
                return 0;
            });

            var batch = Persist.InUnitOfWork(() => dao.GetNextMessageBatch());
            // The batch comes back ordered by creation date, and the byte content round-trips
            // unchanged.
            Assert.Equal(new[] { "Primero", "Segundo" }, batch.Messages.Select(x => x.Subject));
            Assert.Equal(new byte[] { 1 }, batch.Messages.First().Content);
            Persist.InUnitOfWork(() => { dao.Delete(batch); return 0; });
            // After the batch is deleted, the next batch is empty.
            Assert.Empty(Persist.InUnitOfWork(() => dao.GetNextMessageBatch()).Messages);
        }
    }
}
