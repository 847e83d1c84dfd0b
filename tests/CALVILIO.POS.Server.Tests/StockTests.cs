/*
 * Drives the server's stock features end to end. Each test seeds or changes domain objects
 * directly inside a unit of work and commits them. It then works through request and response
 * messages sent with Send, and checks the result in a response, in raw rows read with Query, or in
 * the text of a generated PDF. PdfLines pulls the page text out of the PDF bytes, and Table turns
 * the lines under a data set's title into rows keyed by column name. Several tests call
 * GiveTheWarehouseToAnotherPosGroup to take away the user's hold on the only warehouse before a
 * request that is expected to fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The purchases and stock module over HTTP, as the administration uses it: an inventory
    /// counts a product, a till sells it and the product stocks report shows what is left; a
    /// product is created and its price changed.
    /// </summary>
    public class StockTests : ServerOverHttp
    {
        /// <summary>
        /// Every test here runs with the stock module switched on through the base class's settings
        /// callback.
        /// </summary>
        public StockTests() : base(settings => settings.EnableStockModule = true) { }

        [Fact]
        public void An_inventory_of_ten_apples_less_a_sale_of_two_leaves_eight_in_the_product_stocks_report()
        {
            int appleId, familyId;
            // Set-up is done in its own unit of work and committed before the first request, so
            // the server works on the apple with stock control on; only ids leave the block, since
            // the entities belong to its session.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var apple = UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product;
                apple.StockControlMode = StockControlMode.Yes;
                appleId = apple.Id;
                familyId = apple.Family.Id;
                tx.Commit();
            }

            // The inventory as the administration makes it: a new one, a count of the product as
            // the warehouse finds it, saved and then confirmed.
            var inventory = Send<CreateInventoryResponse>(new CreateInventoryRequest()).Data;
            inventory.Date = DateTime.Today;
            inventory.Reason = "Recuento";
            // Single throws unless the form offers exactly one warehouse, so the test fails early
            // if the seeded data holds more.
            inventory.Warehouse = inventory.ExistingWarehouses.Single();
            var found = Send<FindProductsForInventoryCountByIdResponse>(new FindProductsForInventoryCountByIdRequest { ProductId = appleId, WarehouseId = inventory.Warehouse.Id }).Products.Single();
            inventory.Counts = new[]
            {
                new InventoryCountDTO
                {
                    Name = "Estantería",
                    Lines = new[] { new InventoryCountLineDTO { Quantity = 10, Product = new StockedProductDTO(found.Id, found.Name, found.CostPrice, found.HasLotControl, found.Unit, found.Size, found.Color) } }
                }
            };
            inventory = Send<SaveInventoryResponse>(new SaveInventoryRequest { Data = inventory }).Data;
            Send<ConfirmInventoryResponse>(new ConfirmInventoryRequest { Inventory = inventory });

            SellTwoApplesAndClose();

            // The report covers today only and is narrowed by warehouse, by the apple's family and
            // by the none entries for supplier and category, which should leave a single row to
            // check.
            var pdf = Send<GetProductStocksFileReportResponse>(new GetProductStocksFileReportRequest
            {
                From = DateTime.Today,
                To = DateTime.Today,
                FileType = ReportFileType.PDF,
                Warehouses = new[] { inventory.Warehouse },
                Families = new[] { new FamilyInListDTO { Id = familyId } },
                // 0 stands for "none": the apple has no supplier and no category.
                Suppliers = new[] { new SupplierInListDTO { Id = 0 } },
                Categories = new[] { new CategoryInListDTO { Id = 0 } }
            }).Report;

            var lines = PdfLines(pdf);
            Assert.Contains("Informe de stock de productos", lines);
            // ProductStocksDTO is the title line of the report's data set; Single checks that the
            // filters left one product.
            var stock = Table(lines, "ProductStocksDTO").Single();
            Assert.Equal("Manzana", stock["Name"]);
            // 10 counted by the inventory less the 2 sold gives 8; the cell is text, so it is
            // parsed before it is compared with 8m.
            Assert.Equal(8m, decimal.Parse(stock["FinalStock"]));
        }

        [Fact]
        public void A_product_with_stock_control_is_created_with_a_price_and_its_price_is_changed()
        {
            // The create request returns an empty product form together with the lookups it
            // offers, such as families, VAT rates and systems of measurement.
            var pear = Send<CreateProductResponse>(new CreateProductRequest()).Data;
            pear.Name.DefaultValue = "Pera";
            pear.Family = pear.ExistingFamilies.Single(x => x.Name == "Fruta");
            pear.Vat = pear.ExistingVats.First();
            pear.StockControlMode = StockControlMode.Yes;
            // With the stock module on, the form asks for the product's unit system.
            pear.SystemOfMeasurement = pear.ExistingSystemsOfMeasurement.First(x => x.Units.Any());
            // The form writes the product's name as its sale format's texts.
            pear.SaleFormats.Single().DocumentText.DefaultValue = pear.SaleFormats.Single().PreparationText.DefaultValue = "Pera";
            // Only the price on the Tienda list is set; ShopPrice finds it on the product's single
            // sale format.
            ShopPrice(pear).MainPrice = 2m;
            Send<SaveProductResponse>(new SaveProductRequest { Data = pear });

            // The product is found again by name; Single also proves that the save made exactly
            // one Pera among the first ten products listed.
            var id = Send<GetAllProductsResponse>(new GetAllProductsRequest { MaxProducts = 10 }).All.Single(x => x.Name == "Pera").Id;
            var edited = Send<EditProductResponse>(new EditProductRequest { Id = id }).Data;
            Assert.Equal(2m, ShopPrice(edited).MainPrice);
            ShopPrice(edited).MainPrice = 2.25m;
            Send<SaveProductResponse>(new SaveProductRequest { Data = edited });

            // A fresh edit request, not the form just sent, shows what was stored: 2.25 in place
            // of 2, with stock control still Yes.
            var saved = Send<EditProductResponse>(new EditProductRequest { Id = id }).Data;
            Assert.Equal(2.25m, ShopPrice(saved).MainPrice);
            Assert.Equal(StockControlMode.Yes, saved.StockControlMode);
        }

        [Fact]
        public void A_production_at_weighted_average_cost_counts_the_stock_of_the_products_stock_product()
        {
            // The apple is kept in stock as apples in bulk, at a cost of 2.00.
            int appleId, bulkId, warehouseId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var apple = (Product)session.Get<SaleFormat>(saleFormatId).Product;
                // The bulk product copies the apple's family, VAT and both units; the apple then
                // points to it as its StockProduct.
                var bulk = new Product("Manzana a granel") { Family = apple.Family, Vat = apple.Vat, StockUnit = apple.StockUnit, PurchaseUnit = apple.PurchaseUnit, StockControlMode = StockControlMode.Yes };
                session.Save(bulk);
                apple.StockProduct = bulk;
                warehouseId = session.QueryOver<CALVILIO.POS.Domain.Warehouse.Warehouse>().List().Single().Id;
                ((IWithCostPrices)apple).SetCostPrice(warehouseId, 2m);
                appleId = apple.Id;
                bulkId = bulk.Id;
                tx.Commit();
            }

            // Ten apples in bulk counted in the warehouse.
            var inventory = Send<CreateInventoryResponse>(new CreateInventoryRequest()).Data;
            inventory.Date = DateTime.Today;
            inventory.Reason = "Recuento";
            inventory.Warehouse = inventory.ExistingWarehouses.Single();
            // The count is made on the bulk product, not on the apple, so the apple's ten units of
            // stock exist only through its StockProduct.
            var found = Send<FindProductsForInventoryCountByIdResponse>(new FindProductsForInventoryCountByIdRequest { ProductId = bulkId, WarehouseId = warehouseId }).Products.Single();
            inventory.Counts = new[]
            {
                new InventoryCountDTO
                {
                    Name = "Estantería",
                    Lines = new[] { new InventoryCountLineDTO { Quantity = 10, Product = new StockedProductDTO(found.Id, found.Name, found.CostPrice, found.HasLotControl, found.Unit, found.Size, found.Color) } }
                }
            };
            inventory = Send<SaveInventoryResponse>(new SaveInventoryRequest { Data = inventory }).Data;
            Send<ConfirmInventoryResponse>(new ConfirmInventoryRequest { Inventory = inventory });

            // Ten apples produced at no cost join the ten in stock at 2.00: 20.00 / 20 = 1.00.
            var production = new ProductionForEditionDTO
            {
                Warehouse = inventory.Warehouse,
                Lines = new[] { new ProductionLineForEditionDTO { Product = new ProducedOrConsumedProductDTO { Id = appleId, Name = "Manzana" }, QuantityInProductionUnit = 10, QuantityInStockUnit = 10 } }
            };
            // The line names the apple; had the bulk product's stock not been counted, only the
            // ten produced units at no cost would remain, giving 0 / 10 = 0 instead of 1.
            var price = Send<CalculateCostPricesFromProductionResponse>(new CalculateCostPricesFromProductionRequest { Production = production, Policy = ProductionCostPricePolicy.WeightedAvgCost }).CostPrices.Single();
            Assert.Equal(1m, price.NewCostPrice);
        }

        [Fact]
        public void A_produced_line_still_without_a_quantity_is_left_out_of_the_production_cost_prices()
        {
            var warehouse = Send<CreateInventoryResponse>(new CreateInventoryRequest()).Data.ExistingWarehouses.Single();
            var production = new ProductionForEditionDTO
            {
                Warehouse = warehouse,
                Lines = new[] { new ProductionLineForEditionDTO { Product = new ProducedOrConsumedProductDTO { Id = Query("select Id from Product where Name = 'Manzana'").Select(int.Parse).Single(), Name = "Manzana" } } }
            };

            // With the production cost policy the server is expected to return no cost price at
            // all for such a line.
            Assert.Empty(Send<CalculateCostPricesFromProductionResponse>(new CalculateCostPricesFromProductionRequest { Production = production, Policy = ProductionCostPricePolicy.ProductionCost }).CostPrices);
        }

        [Fact]
        public void An_inventory_of_a_warehouse_the_user_cannot_handle_is_not_confirmed()
        {
            var inventory = Send<CreateInventoryResponse>(new CreateInventoryRequest()).Data;
            inventory.Date = DateTime.Today;
            inventory.Reason = "Recuento";
            inventory.Warehouse = inventory.ExistingWarehouses.Single();
            // The inventory is saved while the user still shares the warehouse's groups, so only
            // the confirm comes after the change.
            inventory = Send<SaveInventoryResponse>(new SaveInventoryRequest { Data = inventory }).Data;

            GiveTheWarehouseToAnotherPosGroup();

            // Confirming is expected to fail with ServerException once the user and the warehouse
            // share no POS group.
            Assert.Throws<ServerException>(() => Send<ConfirmInventoryResponse>(new ConfirmInventoryRequest { Inventory = inventory }));
        }

        [Fact]
        public void A_confirmed_inventory_of_a_day_the_warehouse_has_closed_out_is_not_unconfirmed()
        {
            var inventory = Send<CreateInventoryResponse>(new CreateInventoryRequest()).Data;
            inventory.Date = DateTime.Today;
            inventory.Reason = "Recuento";
            inventory.Warehouse = inventory.ExistingWarehouses.Single();
            inventory = Send<SaveInventoryResponse>(new SaveInventoryRequest { Data = inventory }).Data;
            Send<ConfirmInventoryResponse>(new ConfirmInventoryRequest { Inventory = inventory });
            // A close-out of the same warehouse for today, the inventory's date, made after the
            // confirm.
            Send<SaveWarehouseCloseOutResponse>(new SaveWarehouseCloseOutRequest { Data = new WarehouseCloseOutForEditionDTO { Date = DateTime.Today, Warehouse = inventory.Warehouse } });

            Assert.Throws<OperationException>(() => Send<UnConfirmInventoryResponse>(new UnConfirmInventoryRequest { Inventory = inventory }));
            Assert.Equal(InventoryState.Confirmed, Send<EditInventoryResponse>(new EditInventoryRequest { Id = inventory.Id }).Data.State);
        }

        [Fact]
        public void An_attachment_of_a_delivery_note_of_a_warehouse_the_user_cannot_handle_is_not_deleted()
        {
            int noteId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var supplier = new Supplier("B00000000", "Frutas SL", "Frutas", "", "", "", false, new Address());
                session.Save(supplier);
                var warehouse = session.QueryOver<CALVILIO.POS.Domain.Warehouse.Warehouse>().List().Single();
                // The note takes the next serial number from the warehouse's own series and refers
                // to the supplier through a SupplierDetails copy of its fields.
                var note = new IncomingDeliveryNote(warehouse.IncomingDeliveryNoteSerie.GenerateSerialNumber(), DateTime.Today,
                    new SupplierDetails(supplier.Id, supplier.FiscalName, supplier.Cif, supplier.Address, false, false), warehouse, "A-1");
                session.Save(note);
                tx.Commit();
                noteId = note.Id;
            }
            var attachment = new AttachmentDTO { FileName = "albaran.pdf", BinaryData = new byte[] { 1, 2, 3 } };
            Send<SaveIncomingDeliveryNoteAttachmentResponse>(new SaveIncomingDeliveryNoteAttachmentRequest { IncomingDeliveryNoteId = noteId, Attachment = attachment });

            GiveTheWarehouseToAnotherPosGroup();

            Assert.Throws<ServerException>(() => Send<DeleteIncomingDeliveryNoteAttachmentResponse>(new DeleteIncomingDeliveryNoteAttachmentRequest { IncomingDeliveryNoteId = noteId, Attachment = attachment }));
            Assert.Single(Send<GetIncomingDeliveryNoteAttachmentResponse>(new GetIncomingDeliveryNoteAttachmentRequest { IncomingDeliveryNoteId = noteId }).Attachments);
        }

        [Fact]
        public void A_supplier_made_a_regular_supplier_of_the_apple_is_saved_as_its_regular_supplier()
        {
            int appleId, supplierId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var supplier = new Supplier("B00000000", "Frutas SL", "Frutas", "", "", "", false, new Address());
                session.Save(supplier);
                appleId = session.Get<SaleFormat>(saleFormatId).Product.Id;
                tx.Commit();
                supplierId = supplier.Id;
            }

            Send<UpdateRegularSuppliersResponse>(new UpdateRegularSuppliersRequest
            {
                Supplier = new SupplierDetailsDTO { Id = supplierId, FiscalName = "Frutas SL" },
                Products = new[] { new PurchasedProductDTO { Id = appleId, Name = "Manzana" } }
            });

            // Query returns each row as a string, so the supplier id is compared as text; one row
            // is expected, for the apple and this supplier.
            Assert.Equal(new[] { supplierId.ToString() }, Query("select SupplierId from RegularSupplier where ProductId = " + appleId));
        }

        /// <summary>
        /// The warehouse kept for a POS group of its own and the till's user for the till's group, so
        /// the user shares no group with the warehouse.
        /// </summary>
        private static void GiveTheWarehouseToAnotherPosGroup()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var other = new PosGroup("Almacén", session.Get<Workplace>(1));
                session.Save(other);
                var warehouse = session.QueryOver<CALVILIO.POS.Domain.Warehouse.Warehouse>().List().Single();
                // ValidForAllPosGroups is cleared on both sides before groups are added, so the
                // warehouse is kept to the new group alone and the user to the groups named Tpvs,
                // which share none.
                warehouse.ValidForAllPosGroups = false;
                warehouse.AddPosGroups(new[] { other });
                var user = session.Get<User>(1);
                user.ValidForAllPosGroups = false;
                user.AddPosGroups(session.QueryOver<PosGroup>().Where(x => x.Name == "Tpvs").List());
                tx.Commit();
            }
        }

        /// <summary>
        /// Single throws unless the product has exactly one sale format and exactly one price named
        /// Tienda on it.
        /// </summary>
        private static ProductPriceDTO ShopPrice(ProductForEditionDTO product) => product.SaleFormats.Single().Prices.Single(x => x.PriceListName == "Tienda");

        /// <summary>
        /// The text lines of the PDF's pages ("(text) Tj" operators, escapes undone), a line the
        /// layout wrapped at 110 characters joined again.
        /// </summary>
        private static List<string> PdfLines(byte[] pdf)
        {
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(pdf, 0, 5));
            var lines = new List<string>();
            var wrapped = false;
            // ISO-8859-1 maps each byte to one character, so the report's accented text survives
            // and no byte fails to decode; group 1 takes escaped pairs or any character other than
            // a backslash or closing parenthesis.
            foreach (Match m in Regex.Matches(Encoding.GetEncoding("iso-8859-1").GetString(pdf), @"\(((?:\\.|[^\\)])*)\) Tj"))
            {
                // Every backslash escape keeps only the escaped character, so a\)b becomes a)b.
                var line = Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1");
                if (wrapped) lines[lines.Count - 1] += line;
                else lines.Add(line);
                // The check is on the piece just read, not on the joined line: pieces of 110, 110
                // and 3 characters make one line of 223.
                wrapped = line.Length == 110;
            }
            return lines;
        }

        /// <summary>
        /// The rows of the data set laid out under the given title, each by its column names.
        /// </summary>
        private static List<Dictionary<string, string>> Table(List<string> lines, string title)
        {
            // The title must be a line of its own; the line right after it holds the column names,
            // split on " | ".
            var start = lines.IndexOf(title);
            Assert.True(start >= 0, "no data set " + title);
            var columns = lines[start + 1].Split(new[] { " | " }, StringSplitOptions.None);
            // Rows run to the first empty line or to the end of the list; Zip pairs each value
            // with its column, so a row "Manzana | 8" under "Name | FinalStock" gives Name=Manzana
            // and FinalStock=8.
            return lines.Skip(start + 2)
                .TakeWhile(l => l.Length > 0)
                .Select(l => columns.Zip(l.Split(new[] { " | " }, StringSplitOptions.None), (c, v) => new { c, v }).ToDictionary(x => x.c, x => x.v))
                .ToList();
        }
    }
}
