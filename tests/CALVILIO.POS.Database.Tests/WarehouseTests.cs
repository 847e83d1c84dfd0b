using System;
using System.Linq;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Saves and reads back a warehouse, a supplier and a stock change with its line through
    /// NHRepository (what 020's NHWarehouseRepository / NHStockChangeRepository use), and runs a raw
    /// query of 020 as written.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class WarehouseTests
    {
        [Fact]
        public void A_stock_change_of_a_warehouse_and_a_supplier_are_saved_and_read_back()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                var warehouse = new Warehouse("Central", new Address()) { RestockSupplierSearchMode = SupplierSearchMode.BestLastPurchasePrice };
                new NHRepository<Warehouse>().Save(warehouse);
                var supplier = new Supplier("B12345678", "Aguas del Norte SL", "Aguas del Norte", "", "", "", false, new Address());
                new NHRepository<Supplier>().Save(supplier);
                var unit = UnitOfMeasurement.Base("Litro");
                new NHRepository<UnitOfMeasurement>().Save(unit);
                var change = StockChange.Variation(warehouse, new DateTime(2024, 5, 1, 10, 30, 0), "Recuento");
                change.AddLine(new StockedProduct(7, "Agua", 0.25m, false, unit, Size.Null, Color.Null), 12m);
                new NHRepository<StockChange>().Save(change);
                return new[] { warehouse.Id, supplier.Id, change.Id };
            });

            Persist.InUnitOfWork(() =>
            {
                // The raw SQL of NHPurchaseInfoService.GetDefaultRegularSupplierId, as written there.
                var searchMode = UnitOfWork.CurrentSession.CreateSQLQuery("select RestockSupplierSearchMode from Warehouse where Id = :warehouseId")
                    .SetParameter("warehouseId", ids[0])
                    .UniqueResult<SupplierSearchMode>();
                Assert.Equal(SupplierSearchMode.BestLastPurchasePrice, searchMode);

                Assert.Equal("Aguas del Norte SL", new NHRepository<Supplier>().Get(ids[1]).FiscalName);
                var change = new NHRepository<StockChange>().Get(ids[2]);
                Assert.Equal("Central", change.ToWarehouse.Name);
                Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), change.Date);
                var line = change.Lines.Single();
                Assert.Equal(12m, line.Quantity);
                Assert.Equal("Agua", line.Product.Name);
                Assert.Equal("Litro", line.Product.Unit.Name);
                return 0;
            });
        }
    }
}
