/*
 * Saves warehouse, stock and purchase data through the NHibernate repositories and services.
 * Everything is written in one unit of work and read back in another. The first test returns the
 * new ids in a fixed order, and the reading unit of work indexes into that array. The second test
 * checks that a confirmed purchase order line with quantity still to come shows up as an upcoming
 * delivery for its product id.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Saves a warehouse, a supplier, a system of measurement and a stock change with its line
    /// through CALVILIO.POS.Persistence's repositories (NHWarehouseRepository built with its POS and sale center
    /// repositories, NHSupplierRepository, NHSystemOfMeasurementRepository, NHStockChangeRepository) and a purchase order with an
    /// attachment (NHPurchaseOrderRepository, NHAttachmentService), reads them back there, and runs a raw query of CALVILIO.POS.Persistence as written.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class WarehouseTests
    {
        [Fact]
        public void A_stock_change_of_a_warehouse_and_a_supplier_are_saved_and_read_back()
        {
            // The warehouse repository is given its POS and sale center repositories. All
            // repositories are created outside the units of work and reused in both of them.
            var warehouses = new NHWarehouseRepository(new NHPosRepository(), new NHSaleCenterRepository());
            var suppliers = new NHSupplierRepository();
            var changes = new NHStockChangeRepository();
            var orders = new NHPurchaseOrderRepository();
            var attachments = new NHAttachmentService();
            var ids = Persist.InUnitOfWork(() =>
            {
                // A non-default search mode is set, so the raw query below proves the value was
                // stored and not defaulted.
                var warehouse = new Warehouse("Central", new Address()) { RestockSupplierSearchMode = SupplierSearchMode.BestLastPurchasePrice };
                warehouses.Save(warehouse);
                var supplier = new Supplier("B12345678", "Aguas del Norte SL", "Aguas del Norte", "", "", "", false, new Address());
                suppliers.Save(supplier);
                var unit = UnitOfMeasurement.Base("Litro");
                // The base unit is saved through its system of measurement before the stock line
                // that refers to it.
                new NHSystemOfMeasurementRepository().Save(new SystemOfMeasurement("Volumen", unit));
                var change = StockChange.Variation(warehouse, new DateTime(2024, 5, 1, 10, 30, 0), "Recuento");
                // One line of 12 units of product 7; the read-back below expects exactly this
                // single line.
                change.AddLine(new StockedProduct(7, "Agua", 0.25m, false, unit, Size.Null, Color.Null), 12m);
                changes.Save(change);
                // The order takes the supplier's details and the warehouse saved above, with A-17
                // as the supplier's document number.
                var order = new PurchaseOrder(new SerialNumber("P", 1), new DateTime(2024, 5, 2), supplier.ToSupplierDetails(), warehouse, "A-17");
                orders.Save(order);
                // The attachment is set after the order is saved, inside the same unit of work.
                attachments.Set(order, new AttachmentDTO { FileName = "pedido.pdf", BinaryData = new byte[] { 1, 2, 3 } });
                // The order is warehouse, supplier, change, order; the reads below use indexes 0
                // to 3 in that order.
                return new[] { warehouse.Id, supplier.Id, change.Id, order.Id };
            });

            // A second unit of work, so every value below is read through the repositories and not
            // taken from the objects built above.
            Persist.InUnitOfWork(() =>
            {
                // The raw SQL of NHPurchaseInfoService.GetDefaultRegularSupplierId, as written there.
                var searchMode = UnitOfWork.CurrentSession.CreateSQLQuery("select RestockSupplierSearchMode from Warehouse where Id = :warehouseId")
                    .SetParameter("warehouseId", ids[0])
                    .UniqueResult<SupplierSearchMode>();
                Assert.Equal(SupplierSearchMode.BestLastPurchasePrice, searchMode);

                Assert.Equal("Central", warehouses.FindById(ids[0]).Name);
                Assert.Equal("Aguas del Norte SL", suppliers.FindById(ids[1]).FiscalName);
                var change = changes.FindById(ids[2]);
                Assert.Equal("Central", change.ToWarehouse.Name);
                Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), change.Date);
                var line = change.Lines.Single();
                Assert.Equal(12m, line.Quantity);
                Assert.Equal("Agua", line.Product.Name);
                Assert.Equal("Litro", line.Product.Unit.Name);
                var order = orders.FindById(ids[3]);
                Assert.Equal("A-17", order.SupplierDocumentNumber);
                // The attachment is picked by file name, and its bytes must round-trip unchanged.
                Assert.Equal(new byte[] { 1, 2, 3 }, attachments.Get(order).Single(x => x.FileName == "pedido.pdf").BinaryData);
                return 0;
            });
        }

        /// <summary>
        /// NHStockService.GetUpcomingDeliveries, as a product's edition shows them with the stock
        /// module on: a line without size or colour gives id 0 and an empty name for both.
        /// </summary>
        [Fact]
        public void A_confirmed_order_line_not_fully_delivered_is_an_upcoming_delivery()
        {
            Persist.InUnitOfWork(() =>
            {
                var warehouse = new Warehouse("Norte", new Address());
                new NHWarehouseRepository(new NHPosRepository(), new NHSaleCenterRepository()).Save(warehouse);
                var supplier = new Supplier("B87654321", "Frutas del Sur SL", "Frutas del Sur", "", "", "", false, new Address());
                new NHSupplierRepository().Save(supplier);
                var unit = UnitOfMeasurement.Base("Caja");
                new NHSystemOfMeasurementRepository().Save(new SystemOfMeasurement("Cajas", unit));
                var order = new PurchaseOrder(new SerialNumber("P", 2), new DateTime(2024, 6, 3), supplier.ToSupplierDetails(), warehouse, "B-4");
                // One line for product 31; the upcoming quantity of 3 expected below is 5 less 2.
                order.AddLine(new PurchasedProduct(31, "Naranjas", 1, 0.10m, 0m, unit, "", Size.Null, Color.Null), 5m, 2m, 2m, 0m, 0m, false, "");
                // The order is confirmed before it is saved, as the test's case requires.
                order.Confirm();
                new NHPurchaseOrderRepository().Save(order);
                return 0;
            });

            // The service is built with a QueryProvider and two null dependencies, which
            // GetUpcomingDeliveries doesn't reach here. Single asserts that product 31 has exactly
            // one upcoming delivery.
            var delivery = Persist.InUnitOfWork(() => new NHStockService(new QueryProvider(), null, null).GetUpcomingDeliveries(31).Single());

            Assert.Equal("Norte", delivery.Warehouse);
            Assert.Equal(3m, delivery.Quantity);
            // The line has Size.Null and Color.Null, so the colour comes back as id 0 and an empty
            // name.
            Assert.Equal(0, delivery.ColorId);
            Assert.Equal("", delivery.ColorName);
        }
    }
}
