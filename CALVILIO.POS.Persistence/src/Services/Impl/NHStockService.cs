/*
 * Reads stock, cost and restock data through NHibernate and shapes it into DTOs for stock lookups,
 * low-stock warnings and restock proposals. Most methods either run a named query from the
 * injected query provider or build inline SQL on UnitOfWork.CurrentSession, then map rows with
 * AliasToBean or a custom transformer. Low-stock warnings start from movements built by the
 * movement factory. Those movements feed one batched GetCurrentStock call and then the static
 * per-movement check at the bottom. Restock proposals read rows from one of three named queries
 * and merge each row with a price proposal from the purchase info service.
 */
namespace CALVILIO.POS.Persistence.Services.Impl
{
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System;
    using System.Linq;
    using CALVILIO.Common.System;
    using Domain.Catalogue;
    using Domain.Factories;
    using Domain.Ordering;
    using Domain.Warehouse;
    using CALVILIO.Common;
    using CALVILIO.Common.DBC;
    using Infrastructure.NHUtils;
    using Common.Extensions;
    using Bus.IntegrationServices.DTOs;
    using NHibernate;
    using NHibernate.Transform;
    using POS.Common;
    using Server.Services;
    using Stack.Persistence;
    using System.Collections;
    using Bus.Warehouse.DTOs;
    using CALVILIO.Common.Extensions;
    using Bus.SystemManagement.DTOs;
    using NHibernate.Type;
    using IQueryProvider = CALVILIO.POS.Persistence.Services.IQueryProvider;

    public class NHStockService : IStockService
    {
        /// <summary>
        /// Source of the named queries used for global stock, current stock and the three restock
        /// lookups.
        /// </summary>
        private readonly IQueryProvider queryProvider;
        /// <summary>
        /// Builds the Movement lists, either simulated from a ticket line or derived from a
        /// production, that the low-stock checks evaluate.
        /// </summary>
        private readonly IMovementFactory factory;
        /// <summary>
        /// Supplies the per-product price proposal that the restock methods merge into each row.
        /// </summary>
        private readonly IPurchaseInfoService service;

        public NHStockService(IQueryProvider queryProvider, IMovementFactory factory, IPurchaseInfoService service)
        {
            this.queryProvider = queryProvider;
            this.factory = factory;
            this.service = service;
        }

        public StockInfoDTO GetGlobalStockInfo(int productId)
        {
            // A missing row gives null from UniqueResult. The fallback below then returns a blank
            // DTO carrying only the product id, so callers never receive null.
            var dto = this.queryProvider.GetNamedQuery("GetStockInfoByProductId")
                .SetInt32("productId", productId)
                .SetResultTransformer(Transformers.AliasToBean<StockInfoDTO>())
                .UniqueResult<StockInfoDTO>();

            if (dto == null)
            {
                dto = new StockInfoDTO();
                dto.ProductId = productId;
            }

            return dto;
        }

        public IEnumerable<CurrentStockDTO> GetCurrentStock(int? warehouseId, params int[] productsId)
        {
            // Null is rejected outright, while an empty array is accepted and short-circuits below
            // with no query.
            Check.Require(productsId != null, "La lista de IDs de producto no puede ser nula");

            if (productsId.Length == 0)
            {
                return Enumerable.Empty<CurrentStockDTO>();
            }

            // Distinct stops duplicate ids from producing repeated rows. Each group produced by
            // Partition(1000) runs the named query once. Its comma-joined ids are passed to F
            // together with the query text through RewriteQuery. ToArray runs every group's query
            // before returning, so the result no longer depends on the session.
            return productsId
                .Distinct()                
                .Partition(1000)
                .SelectMany(ids => this.queryProvider.GetNamedQuery("GetCurrentStockByProductIds")
                        .RewriteQuery(UnitOfWork.CurrentSession, sqlQuery => sqlQuery.F(string.Join(", ", ids.Select(x => x.ToString()).ToArray())))
                        .SetParameter("warehouseId", warehouseId.ToMaybe().GetValueOr(-1))
                        .SetParameter("now", SystemTime.NowTruncToSeconds())
                        .SetResultTransformer(new CurrentStockDTOTransformer())
                        .List<CurrentStockDTO>()
                ).ToArray();
        }

        public IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(TicketLine line)
        {
            // These movements are simulated from the ticket line. The stock check then runs
            // against the warehouse stored on the line.
            var movements = this.factory.CreateSimulatedMovements(line);
            return CalculateLowStockWarnings(movements, line.WarehouseId);
        }

        private IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(IList<Movement> movements, int lineWarehouseId)
        {
            // One batched stock query covers every movement's product, so each movement does not
            // query separately. This array is already materialized, while the SelectMany below is
            // lazy.
            var currentStocks = GetCurrentStock(lineWarehouseId, movements.Select(x => x.Product.Id).ToArray());

            return movements.SelectMany(m =>
            {
                // The product is loaded by id from the current session when the result is
                // enumerated, not when this method returns. The session must still be open at that
                // point.
                var p = UnitOfWork.CurrentSession.Get<Product>(m.Product.Id);
                return CalculateLowStockWarnings(m, p, currentStocks);
            });
        }

        public IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(Production production)
        {
            var movements = this.factory.CreateFrom(production);
            // The static check already warns when stock plus the movement falls below the minimum.
            // This filter also keeps only items whose stock was below the minimum beforehand.
            // Example: minimum 10, stock 12, movement -5 gives 7 < 10, a warning, but it is
            // dropped because 12 is not below 10.
            return this.CalculateLowStockWarnings(movements, production.Warehouse.Id)
                .Where(w => w.CurrentStock < w.MinStock);
        }

        public IEnumerable<ProductCostPriceDTO> GetProductCostPrices(int warehouseId, int[] productIds)
        {
            // No ids means no IN list to build, so an empty result is returned without touching
            // the database.
            if (productIds.Length == 0)
            {
                return Enumerable.Empty<ProductCostPriceDTO>();
            }

            // The left outer join keeps every listed product that exists. A product with no
            // CostPriceByWarehouse row for the warehouse gets a cost of 0 through isnull. Ids with
            // no Product row are simply absent from the result.
            return UnitOfWork.CurrentSession.CreateSQLQuery(("\r\n" +
            "select p.Id \"ProductId\", isnull(cpbw.CostPrice, 0) \"CostPrice\" \r\n" +
            "from Product p left outer join CostPriceByWarehouse cpbw on cpbw.ProductId = p.Id and cpbw.WarehouseId = :warehouseId\r\n" +
            "where p.Id in ({0})").F(string.Join(", ", productIds.Select(x => x.ToString()).ToArray())))
            .SetParameter("warehouseId", warehouseId)
            .SetResultTransformer(Transformers.AliasToBean<ProductCostPriceDTO>())
            .List<ProductCostPriceDTO>();
        }

        public IEnumerable<AvgPurchasePriceInfoDTO> GetAvgPurchasePriceInfo(int[] productIds, DateTime from, DateTime to, int noteIdToExclude, int currentWarehouseId)
        {
            if (productIds.Length == 0)
            {
                return Enumerable.Empty<AvgPurchasePriceInfoDTO>();
            }

            // Purchase lines are converted to base units by multiplying by UnitToBaseFactor, or by
            // 1 when the line has no unit. Example: 2 boxes with factor 12 and amount 24 add 24 to
            // quantity and 24 to cost. Notes with status 0 and the excluded note id are skipped.
            // CostPriceMode 0 counts only notes of the current warehouse, while mode 1 counts
            // every warehouse. The final left join returns a row for each existing requested
            // product, with null totals when no note qualifies. Totals are returned, not an
            // average.
            return UnitOfWork.CurrentSession.CreateSQLQuery(("\r\n" +
            "with LinesCostByProduct as (\r\n" +
            "	select \r\n" +
            "		line.ProductId ProductId,\r\n" +
            "		line.QuantityInPurchaseUnit * coalesce(u.UnitToBaseFactor, 1) Quantity,\r\n" +
            "		line.TotalAmount Cost\r\n" +
            "	from \r\n" +
            "		IncomingDeliveryNote note \r\n" +
            "		inner join IncomingDeliveryNoteLine line on line.IncomingDeliveryNoteId = note.Id\r\n" +
            "		inner join Product p on line.ProductId = p.Id\r\n" +
            "		left outer join UnitOfMeasurement u on line.PurchaseUnitId = u.Id  \r\n" +
            "	where\r\n" +
            "		note.[Date] between :from and :to and \r\n" +
            "		line.ProductId in ({0}) and\r\n" +
            "		note.Id <> :noteIdToExclude and \r\n" +
            "		note.Status <> 0 and\r\n" +
            "		(p.CostPriceMode = 0 and note.WarehouseId = :currentWarehouseId or p.CostPriceMode = 1)\r\n" +
            "),\r\n" +
            "ProductCostFromNotes as(\r\n" +
            "	select \r\n" +
            "		l.ProductId ProductId,\r\n" +
            "		sum(l.Quantity) TotalQuantity,\r\n" +
            "		sum(l.Cost) TotalAmount\r\n" +
            "	from \r\n" +
            "		LinesCostByProduct l\r\n" +
            "	group by l.ProductId\r\n" +
            ")\r\n" +
            "select \r\n" +
            "	p.Id \"ProductId\",\r\n" +
            "	notes.TotalQuantity TotalQuantity,\r\n" +
            "	notes.TotalAmount TotalAmount\r\n" +
            "from \r\n" +
            "	Product p left outer join ProductCostFromNotes notes on p.Id = notes.ProductId\r\n" +
            "where Id in ({0})").F(string.Join(", ", productIds.Select(x => x.ToString()).ToArray())))
            .SetResultTransformer(Transformers.AliasToBean<AvgPurchasePriceInfoDTO>())
            .SetParameter("from", from.BegindOfDay())
            .SetParameter("to", to.EndOfDay())
            .SetParameter("noteIdToExclude", noteIdToExclude)
            .SetParameter("currentWarehouseId", currentWarehouseId)
            .List<AvgPurchasePriceInfoDTO>();
        }


        /// <summary>
        /// The inner join means a format whose product row is missing yields no row at all.
        /// </summary>
        public IEnumerable<SaleFormatCostPriceDTO> GetSaleFormatCostPrices(int[] saleFormatIds)
        {
            if (saleFormatIds.Length == 0)
            {
                return Enumerable.Empty<SaleFormatCostPriceDTO>();
            }

            // Cost per sale format is the format ratio times the product's average cost price; for
            // example, ratio 6 and average cost 1.50 gives 9.00. Like its siblings, an empty array
            // returns an empty result without reaching the database.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"select s.Id as ""SaleFormatId"", s.Ratio * p.AvgCostPrice as ""CostPrice""
							from SaleFormat s inner join Product p on p.Id = s.ProductId
							where s.Id in ({0})".F(string.Join(", ", saleFormatIds.Select(x => x.ToString()).ToArray())))
                .SetResultTransformer(Transformers.AliasToBean<SaleFormatCostPriceDTO>())
                .List<SaleFormatCostPriceDTO>();
        }


        public IEnumerable<UpcomingDeliveryDTO> GetUpcomingDeliveries(int productId)
        {
            // Quantity is what remains to arrive on each line. Example: ordered 10 and delivered 4
            // gives 6. Fully delivered lines and orders with status 0 are excluded. Lines without
            // a size come back with size id 0 and an empty name.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	w.Name as ""Warehouse"", 
	o.SupplierFiscalName as ""Supplier"", 
	o.OrderDate as ""OrderDate"", 
	o.SupplierDocumentNumber as ""SupplierDocumentNumber"",
	o.DeliveryDate as ""DeliveryDate"",
	l.OrderedQuantity - l.DeliveredQuantity as ""Quantity"",
	coalesce(s.Id, 0) as ""SizeId"",
	coalesce(s.Name, '') as ""SizeName"",
	coalesce(c.Id, '') as ""ColorId"",
	coalesce(c.Name, '') as ""ColorName"",
	o.Serie ""Serie"",
	o.Number ""Number""
from 
	PurchaseOrder o 
	inner join PurchaseOrderLine l on o.Id = l.PurchaseOrderId
	inner join Warehouse w on o.WarehouseId = w.Id
    left outer join Size s on s.Id = l.SizeId
	left outer join Color c on c.Id = l.ColorId
where
	l.OrderedQuantity != l.DeliveredQuantity
	and l.ProductId = :productId 
	and o.Status <> 0")
                .SetParameter("productId", productId)
                .SetResultTransformer(Transformers.AliasToBean<UpcomingDeliveryDTO>())
                .List<UpcomingDeliveryDTO>();
        }

        public IEnumerable<RestockProposalDTO> CreateRestockProposal(int supplierId, int warehouseId, bool includeAllProducts)
        {
            // The restock rows are read once here. The price lookup in Select is deferred, so each
            // enumeration of the result calls the price service again for every row.
            var restocks = this.GetRestocksBySupplier(supplierId, warehouseId, includeAllProducts);
            return restocks.Select(x =>
            {
                // Prices are proposed for today's date and for the supplier passed in, not for
                // each row's own supplier.
                var price = service.GetPriceProposal(x.ProductId, x.PurchaseUnitId, warehouseId, supplierId, SystemTime.Today());

                return new RestockProposalDTO
                {
                    Product = new PurchasedProductDTO
                    {
                        Id = x.ProductId,
                        Name = x.ProductName,
                        Unit = new UnitOfMeasurementDTO
                        {
                            Id = x.PurchaseUnitId,
                            Name = x.PurchaseUnitName,
                            UnitToBaseFactor = x.PurchaseUnitToBaseFactor,
                            IsBase = x.PurchaseUnitIsBase
                        },
                        SurchargeRate = x.PurchaseSurchargeRate,
                        VatId = x.PurchaseVatId,
                        VatRate = x.PurchaseVatRate,
                        SupplierReference = price.SupplierReference,
                        Size = new SizeDTO { Id = x.SizeId, Name = x.SizeName },
                        Color = new ColorDTO { Id = x.ColorId, Name = x.ColorName, Value = string.IsNullOrEmpty(x.ColorValue) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(x.ColorValue) }
                    },
                    CurrentStockInSaleUnits = x.CurrentStockInSaleUnits,
                    LastCashDiscount = price.CashDiscount,
                    LastDiscountPercentage = price.DiscountPercentage,
                    MaxStockInSaleUnits = x.MaxStockInSaleUnits,
                    MinStockInSaleUnits = x.MinStockInSaleUnits,
                    PricePerPurchaseUnit = price.Price,
                    RestockQtyInPurchaseUnits = x.RestockQtyInPurchaseUnits,
                    PendingQtyInSaleUnits = x.PendingQtyInSaleUnits,
                    IsFromPurchaseCondition = price.IsFromPurchaseCondition,
                    RegularSupplierId = x.SupplierId
                };
            });
        }

        public IEnumerable<RestockProposalDTO> CreateRestockProposalByWarehouse(int warehouseId, int[] familyIds, int[] categoryIds, bool includeAllProducts, DateTime fromDate)
        {
            // An empty family or category list returns nothing at all rather than meaning "no
            // filter".
            if (familyIds.Length == 0 || categoryIds.Length == 0)
            {
                return Enumerable.Empty<RestockProposalDTO>();
            }

            var restocks = this.GetRestocksByWarehouse(warehouseId, familyIds, categoryIds, includeAllProducts, fromDate);
            return restocks.Select(x =>
            {
                // Unlike the supplier variant, this uses each row's own SupplierId and the
                // caller's fromDate as the pricing date.
                var price = service.GetPriceProposal(x.ProductId, x.PurchaseUnitId, warehouseId, x.SupplierId, fromDate);

                return new RestockProposalDTO
                {
                    Product = new PurchasedProductDTO
                    {
                        Id = x.ProductId,
                        Name = x.ProductName,
                        Unit = new UnitOfMeasurementDTO
                        {
                            Id = x.PurchaseUnitId,
                            Name = x.PurchaseUnitName,
                            UnitToBaseFactor = x.PurchaseUnitToBaseFactor,
                            IsBase = x.PurchaseUnitIsBase
                        },
                        SurchargeRate = x.PurchaseSurchargeRate,
                        VatId = x.PurchaseVatId,
                        VatRate = x.PurchaseVatRate,
                        SupplierReference = price.SupplierReference,
                        Size = new SizeDTO { Id = x.SizeId, Name = x.SizeName },
                        Color = new ColorDTO { Id = x.ColorId, Name = x.ColorName, Value = string.IsNullOrEmpty(x.ColorValue) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(x.ColorValue) }
                    },
                    CurrentStockInSaleUnits = x.CurrentStockInSaleUnits,
                    LastCashDiscount = price.CashDiscount,
                    LastDiscountPercentage = price.DiscountPercentage,
                    MaxStockInSaleUnits = x.MaxStockInSaleUnits,
                    MinStockInSaleUnits = x.MinStockInSaleUnits,
                    PricePerPurchaseUnit = price.Price,
                    RestockQtyInPurchaseUnits = x.RestockQtyInPurchaseUnits,
                    PendingQtyInSaleUnits = x.PendingQtyInSaleUnits,
                    IsFromPurchaseCondition = price.IsFromPurchaseCondition,
                    RegularSupplierId = x.SupplierId
                };
            });
        }

        public IEnumerable<RestockProposalDTO> CreateRestockProposalByProducts(int supplierId, int warehouseId, int[] productIds)
        {
            // Empty input returns before GetRestocksByProducts, which has no empty check of its
            // own.
            if (productIds.Length == 0)
            {
                return Enumerable.Empty<RestockProposalDTO>();
            }

            var restocks = this.GetRestocksByProducts(supplierId, warehouseId, productIds);
            return restocks.Select(x =>
            {
                var price = service.GetPriceProposal(x.ProductId, x.PurchaseUnitId, warehouseId, supplierId, SystemTime.Today());

                return new RestockProposalDTO
                {
                    Product = new PurchasedProductDTO
                    {
                        Id = x.ProductId,
                        Name = x.ProductName,
                        Unit = new UnitOfMeasurementDTO
                        {
                            Id = x.PurchaseUnitId,
                            Name = x.PurchaseUnitName,
                            UnitToBaseFactor = x.PurchaseUnitToBaseFactor,
                            IsBase = x.PurchaseUnitIsBase
                        },
                        SurchargeRate = x.PurchaseSurchargeRate,
                        VatId = x.PurchaseVatId,
                        VatRate = x.PurchaseVatRate,
                        SupplierReference = price.SupplierReference,
                        Size = new SizeDTO { Id = x.SizeId, Name = x.SizeName, Priority = x.SizePriority },
                        Color = new ColorDTO { Id = x.ColorId, Name = x.ColorName, Value = string.IsNullOrEmpty(x.ColorValue) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(x.ColorValue), Priority = x.ColorPriority }
                    },
                    CurrentStockInSaleUnits = x.CurrentStockInSaleUnits,
                    LastCashDiscount = price.CashDiscount,
                    LastDiscountPercentage = price.DiscountPercentage,
                    MaxStockInSaleUnits = x.MaxStockInSaleUnits,
                    MinStockInSaleUnits = x.MinStockInSaleUnits,
                    PricePerPurchaseUnit = price.Price,
                    RestockQtyInPurchaseUnits = x.RestockQtyInPurchaseUnits,
                    PendingQtyInSaleUnits = x.PendingQtyInSaleUnits,
                    IsFromPurchaseCondition = price.IsFromPurchaseCondition,
                    RegularSupplierId = x.SupplierId
                };
            });
        }



        public IEnumerable<XmlProductStockDTO> GetStocksToExport(int? categoryId, int? warehouseId)
        {
            // The cross join with Warehouse yields a row for every active product in every active
            // warehouse, even with no movements, in which case the sum is null. The left joins on
            // ProductSize and ProductColor produce each size-by-colour combination. Movements are
            // matched with a missing size or colour treated as 0, and only movements dated up to
            // now are counted. A null warehouseId or categoryId disables that filter. Rows are
            // ordered by warehouse, product, size and colour.
            return ((ISQLQuery)UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	w.Id WarehouseId,
	p.Id ProductId,
	s.SizeId SizeId,
	c.ColorId ColorId,
	sum(m.QuantityInSaleUnit) QuantityInSaleUnit

from 
	Product p
	cross join Warehouse w
	left outer join ProductSize s 
		on s.ProductId = p.Id
	left outer join ProductColor c 
		on c.ProductId = p.Id
	left outer join Movement m 
		on p.Id = m.ProductId 
		and w.Id = m.WarehouseId
		and isnull(m.SizeId, 0) = isnull(s.SizeId, 0)
		and isnull(m.ColorId, 0) = isnull(c.ColorId, 0)
		and m.Date <= getDate()
where 
	p.DeletionDate is null
	and p.StockControlMode = 1
	and p.Origin <> 2 /* RecipeAuto */
	and w.DeletionDate is null
	and (:warehouseId is null or w.Id = :warehouseId)
	and (:categoryId is null or p.Id in (select ProductId from ProductCategory where CategoryId = :categoryId))
group by
	w.Id,
	p.Id,
	s.SizeId,
	c.ColorId
order by 
	w.Id,
	p.Id,
	s.SizeId,
	c.ColorId")
            .SetParameter("warehouseId", warehouseId)
            .SetParameter("categoryId", categoryId)
            .SetResultTransformer(Transformers.AliasToBean<XmlProductStockDTO>()))
            .SetMinTimeout(300) //Force timeout to 5 min
            .List<XmlProductStockDTO>()
            .ToArray();
        }

        public IEnumerable<StockProductDTO> GetStockProducts(int[] productIds)
        {
            if (productIds.Length == 0)
            {
                return Enumerable.Empty<StockProductDTO>();
            }

            // The inner join drops products with no StockProductId, and it drops pairs where
            // either product is deleted. Unlike the other lookups, the ids are bound as a
            // parameter list rather than written into the SQL text.
            return ((ISQLQuery)UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	p1.Id as ProductId,
	p1.Name as ProductName,
	p1.StockProductId as StockProductId,
	p2.Name as StockProductName
from 
	Product p1 inner join Product p2 on (p1.StockProductId = p2.Id and p1.DeletionDate is null and p2.DeletionDate is null)
where
	p1.Id in (:productIds)
"))
            .SetParameterList("productIds", productIds)
            .SetResultTransformer(Transformers.AliasToBean<StockProductDTO>())
            .List<StockProductDTO>();
        }

        public IEnumerable<RestockDTO> GetRestocksBySupplier(int supplierId, int warehouseId, bool includeAllProducts)
        {

            // Binds the supplier, warehouse and include-all flag, and maps rows to RestockDTO by
            // column alias.
            return this.queryProvider.GetNamedQuery("GetRestocksBySupplier")
                .SetParameter("supplierId", supplierId)
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("includeAllProducts", includeAllProducts)
                .SetResultTransformer(Transformers.AliasToBean(typeof(RestockDTO)))
                .List<RestockDTO>();
        }

        public IEnumerable<RestockDTO> GetRestocksByWarehouse(int warehouseId, int[] familyIds, int[] categoryIds, bool includeAllProducts, DateTime fromDate)
        {

            // Family and category ids each travel as one comma-joined text parameter typed
            // StringClob. Example: ids 3 and 7 become "3,7".
            return this.queryProvider.GetNamedQuery("GetRestocksByWarehouse")
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("includeAllProducts", includeAllProducts)
                .SetParameter("fromDate", fromDate)
                .SetParameter("familyIds", String.Join(",", familyIds), NHibernateUtil.StringClob)
                .SetParameter("categoryIds", String.Join(",", categoryIds), NHibernateUtil.StringClob)
                .SetResultTransformer(Transformers.AliasToBean(typeof(RestockDTO)))
                .List<RestockDTO>();
        }

        public IEnumerable<RestockDTO> GetRestocksByProducts(int supplierId, int warehouseId, int[] productIds)
        {
            // The ids are formatted with the invariant culture and comma-joined with no spaces.
            // The result is passed to F through RewriteQuery in place of a bound parameter.
            var products = string.Join(",", productIds.Select(f => f.ToString(CultureInfo.InvariantCulture)).ToArray());
            return this.queryProvider.GetNamedQuery("GetRestocksByProducts")
                .RewriteQuery(UnitOfWork.CurrentSession, x => x.F(products))
                .SetParameter("supplierId", supplierId)
                .SetParameter("warehouseId", warehouseId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(RestockDTO)))
                .List<RestockDTO>();
        }

        /// <summary>
        /// Row shape for the three restock named queries, filled by AliasToBean through these
        /// setters.
        /// </summary>
        public class RestockDTO
        {
            /// <summary>
            /// Defaults to zero or empty for every field except ProductName, which stays null until
            /// a query sets it.
            /// </summary>
            public RestockDTO()
            {
                this.ProductId = 0;
                this.SupplierId = 0;
                this.MinStockInSaleUnits = Decimal.Zero;
                this.MaxStockInSaleUnits = Decimal.Zero;
                this.CurrentStockInSaleUnits = Decimal.Zero;
                this.RestockQtyInPurchaseUnits = Decimal.Zero;
                this.PendingQtyInSaleUnits = Decimal.Zero;
                this.SizeId = 0;
                this.SizeName = string.Empty;
                this.SizePriority = 0;
                this.ColorId = 0;
                this.ColorName = string.Empty;
                this.ColorValue = string.Empty;
                this.ColorPriority = 0;

                this.PurchaseUnitId = 0;
                this.PurchaseUnitName = string.Empty;
                this.PurchaseUnitToBaseFactor = Decimal.Zero;
                this.PurchaseUnitIsBase = false;
                this.PurchaseSurchargeRate = Decimal.Zero;
                this.PurchaseVatId = 0;
                this.PurchaseVatRate = Decimal.Zero;
            }

            public int ProductId { get; set; }
            public string ProductName { get; set; }
            public int SupplierId { get; set; }
            public decimal MinStockInSaleUnits { get; set; }
            public decimal MaxStockInSaleUnits { get; set; }
            public decimal CurrentStockInSaleUnits { get; set; }
            public decimal RestockQtyInPurchaseUnits { get; set; }
            public decimal PendingQtyInSaleUnits { get; set; }
            public int SizeId { get; set; }
            public string SizeName { get; set; }
            public int SizePriority { get; set; }
            public int ColorId { get; set; }
            public string ColorName { get; set; }
            public string ColorValue { get; set; }
            public int ColorPriority { get; set; }
            public int PurchaseUnitId { get; set; }
            public string PurchaseUnitName { get; set; }
            public decimal PurchaseUnitToBaseFactor { get; set; }
            public bool PurchaseUnitIsBase { get; set; }
            public decimal PurchaseSurchargeRate { get; set; }
            public int PurchaseVatId { get; set; }
            public decimal PurchaseVatRate { get; set; }
        }

        /// <summary>
        /// Maps current-stock rows by alias name rather than by property setters. This lets size
        /// and colour be built as nested DTOs and lets the colour string be parsed.
        /// </summary>
        private class CurrentStockDTOTransformer : IResultTransformer
        {
            public decimal PendingQtyInSaleUnits { get; set; }

            public object TransformTuple(object[] tuple, string[] aliases)
            {
                // The alias-to-value dictionary needs unique aliases, since Dictionary.Add throws
                // on a duplicate. Every alias read below must be present, or the indexer throws
                // KeyNotFoundException.
                var dic = new Dictionary<string, object>();

                for (var i = 0; i < tuple.Length; i++)
                {
                    dic.Add(aliases[i], tuple[i]);
                }

                // Convert.ToString turns a null value into an empty string, which then maps to
                // Color.Empty below.
                var colorValue = Convert.ToString(dic["ColorValue"]);

                return new CurrentStockDTO
                {
                    ProductId = Convert.ToInt32(dic["ProductId"]),
                    Location = Convert.ToString(dic["Location"]),
                    ProductName = Convert.ToString(dic["Product"]),
                    Stock = Convert.ToDecimal(dic["Stock"]),
                    Size = new SizeDTO { Id = Convert.ToInt32(dic["SizeId"]), Name = Convert.ToString(dic["SizeName"]), Priority = Convert.ToInt32(dic["SizePriority"]) },
                    Color = new ColorDTO { Id = Convert.ToInt32(dic["ColorId"]), Name = Convert.ToString(dic["ColorName"]), Priority = Convert.ToInt32(dic["ColorPriority"]), Value = string.IsNullOrEmpty(colorValue) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(colorValue) },
                    WarehouseId = Convert.ToInt32(dic["WarehouseId"]),
                    WarehouseName = Convert.ToString(dic["WarehouseName"])
                };
            }

            public IList TransformList(IList collection)
            {
                // Rows were already converted one by one in TransformTuple, so the list is
                // returned unchanged.
                return collection;
            }
        }

        /// <summary>
        /// This is an iterator, so nothing is evaluated until the caller enumerates it.
        /// </summary>
        public static IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(Movement movement, ProductBase product, IEnumerable<CurrentStockDTO> currentStocks)
        {
            // The minimum comes from the storage option whose colour, size and warehouse match the
            // movement. A missing option or a null MinStock gives 0.
            var minStock = product.GetDefinedStorageOptions().FirstOrDefault(x => x.Color.Id == movement.ColorId && x.Size.Id == movement.SizeId && x.Warehouse.Id == movement.WarehouseId)?.MinStock ?? 0;
            // A minimum of zero means no minimum is set for that combination, so no warning is
            // produced.
            if (minStock == decimal.Zero)
            {
                yield break;
            }

            // Exactly one stock row must match the product, size and colour. Zero or several
            // matches make Single throw. The warehouse is not compared here, so the list must
            // already be limited to one warehouse.
            var currentStock = currentStocks.Single(x => x.ProductId == movement.Product.Id && x.Size.Id == movement.SizeId && x.Color.Id == movement.ColorId);

            // QuantityInSaleUnit is signed, so an outgoing movement lowers the projected stock.
            // Example: stock 8, movement -5 and minimum 5 gives 3 < 5, which yields a warning with
            // RequestedQuantity 5.
            if (currentStock.Stock + movement.QuantityInSaleUnit < minStock)
            {
                yield return new LowStockWarningDTO
                {
                    CurrentStock = currentStock.Stock,
                    MinStock = minStock,
                    ProductId = movement.Product.Id,
                    ProductName = movement.Product.Name,
                    RequestedQuantity = -movement.QuantityInSaleUnit
                };
            }
        }
    }
}
