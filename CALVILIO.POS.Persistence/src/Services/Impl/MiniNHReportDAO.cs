/*
 * Builds point-of-sale reports: sales per user, per product, per product category, per price list
 * and per payment method, plus stock per product and warehouse. Each public override creates a
 * private query object for that call and returns its GetResults output. Most query objects widen
 * the requested range to whole days, run native SQL or QueryOver through
 * UnitOfWork.CurrentSession, and turn each row's object array into an anonymous type by column
 * position. They then combine the partial lists in memory with LeftJoin or FullOuterJoin before
 * filling the DTOs. The user report first builds its rows and then has each step fill in further
 * figures on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Documents;
using NHibernate;
using NHibernate.Type;
using NHibernate.Transform;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Report DAO whose overrides each build a new query object per call, so no query state
    /// survives between calls; all database access goes through the current unit-of-work session.
    /// </summary>
    public class MiniNHReportDAO : NHReportDAO
    {
        public MiniNHReportDAO(IQueryProvider queryProvider) : base(queryProvider)
        {
        }

        /// <summary>
        /// Returns one row per user and payment method combination, carrying that user's totals for
        /// the range.
        /// </summary>
        public override IList<UserSalesDTO> GetUserSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, InvoiceProfile profile)
        {
            return new UserSalesQuery(from, to, profile, posGroupsIds).GetResults();
        }

        /// <summary>
        /// Returns one row per product and category pair, including catalog products with no sales
        /// in the range.
        /// </summary>
        public override IList<ProductSalesByCategoryDTO> GetProductSalesByCategoryBetween(DateTime from, DateTime to, int[] posGroupsIds, InvoiceProfile profile)
        {
            return new ProductSalesByCategoryQuery(from, to, profile, posGroupsIds).GetResults();
        }

        /// <summary>
        /// Returns one row per product, size and colour, joining sold items with the product
        /// catalog so unsold items appear with zero amounts.
        /// </summary>
        public override IList<ProductSalesDTO> GetProductSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, InvoiceProfile profile)
        {
            return new ProductSalesQuery(from, to, profile, posGroupsIds).GetResults();
        }

        /// <summary>
        /// Returns, for each price list, up to 15 product rows or a single placeholder row when it
        /// has no product sales.
        /// </summary>
        public override IList<PriceListSalesDTO> GetPriceListSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, InvoiceProfile profile)
        {
            return new PriceListSalesQuery(from, to, profile, posGroupsIds).GetResults();
        }

        /// <summary>
        /// Takes only the range; stock ignores invoice profile and POS groups, and the query counts
        /// every warehouse.
        /// </summary>
        public override IList<ProductStocksDTO> GetProductStocksBetween(DateTime from, DateTime to)
        {
            return new ProductStocksQuery(from, to).GetResults();
        }

        /// <summary>
        /// Returns one row per business day and payment method, with that day's invoice totals
        /// repeated on each row.
        /// </summary>
        public override IList<PaymentMethodSalesDTO> GetPaymentMethodSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, InvoiceProfile profile)
        {
            return new PaymentMethodSalesQuery(from, to, profile, posGroupsIds).GetResults();
        }

        /// <summary>
        /// Builds the price list report from two result sets: totals per price list, and sales per
        /// price list and product. It then merges them so that each output row carries both the
        /// price list totals and one product's figures.
        /// </summary>
        private class PriceListSalesQuery
        {
            private readonly DateTime fromDate;
            private readonly DateTime toDate;
            private readonly InvoiceProfile profile;
            private readonly int[] posGroupsIds;

            public PriceListSalesQuery(DateTime from, DateTime to, InvoiceProfile profile, int[] posGroupsIds)
            {
                // Truncating to midnight makes the range start at the beginning of the first day
                // whatever time the caller passed.
                this.fromDate = from.Date;
                // Moves the end to the last second of the to day, so that the inclusive SQL
                // between covers the whole day; a to time of 14:30 becomes 23:59:59 of that same
                // day.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
                this.profile = profile;
                this.posGroupsIds = posGroupsIds;
            }

            public IList<PriceListSalesDTO> GetResults()
            {
                // Both lists are fully loaded before the merge, so the merge itself runs in memory
                // and issues no further queries.
                var priceListSales = this.GetPriceListSales();
                var productSales = this.GetProductSales();

                // Price lists with no product rows still produce one output row, so every entry of
                // priceListSales is kept.
                return TakeTop15ProductsByPriceListSales(priceListSales, productSales);
            }

            private IEnumerable<PriceListSalesDTO> GetPriceListSales()
            {
                // Counts distinct invoices, so an invoice with several product lines on the same
                // price list counts once. Price lists deleted on or before the range start are
                // left out of these totals.
                var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	ps.PriceListId, 
	pl.Name, 
	count(distinct ps.InvoiceId), 
	cast(sum(ps.NetAmount) as decimal(18,4)),
	sum(cast(ps.GrossAmount as decimal(18,4))) 
from 
	ProductSales ps inner join PriceList pl on ps.PriceListId = pl.Id
where 
	ps.BusinessDay between :from and :to and ps.InvoiceProfile = :profile
	and (pl.DeletionDate is null or pl.DeletionDate > :from)
	and ps.PosGroupId in (:posGroupsIds)
group by 
	ps.PriceListId, pl.Name
")
                    .SetParameter<DateTime>("from", fromDate)
                    .SetParameter<DateTime>("to", toDate)
                    .SetParameter<InvoiceProfile>("profile", profile)
                    .SetParameterList("posGroupsIds", posGroupsIds)
                    .List<object[]>();

                // Columns are read by position, so the order of the select list above must match
                // these indexes.
                var dtos = result.Select(x => new PriceListSalesDTO
                {
                    PriceListId = Convert.ToInt32(x[0]),
                    PriceListName = Convert.ToString(x[1]),
                    InvoiceCount = Convert.ToInt32(x[2]),
                    NetSales = Convert.ToDecimal(x[3]),
                    GrossSales = Convert.ToDecimal(x[4])
                }).ToList();

                // Appends every live price list that had no sales, with only id and name set, so
                // the report lists it. The lookup here keeps lists deleted exactly at fromDate
                // (>=), while the SQL above drops them (>), so such a list shows up only through
                // this step.
                dtos.AddRange(this.GetPriceLists().Where(x => !dtos.Any(y => y.PriceListId == x.PriceListId)).Select(p => new PriceListSalesDTO { PriceListId = p.PriceListId, PriceListName = p.PriceListName }));

                // The result is copied into an array, so the merge iterates a fixed set and does
                // not re-run the lookups.
                return dtos.ToArray();
            }

            /// <summary>
            /// Selects only id and name as an object array per row, giving the live price lists
            /// (not deleted, or deleted at or after the range start) without loading whole
            /// entities.
            /// </summary>
            private IEnumerable<PriceListSalesDTO> GetPriceLists()
            {
                return UnitOfWork.CurrentSession.QueryOver<PriceList>()
                    .Where(x => x.DeletionDate == null || x.DeletionDate >= fromDate)
                    .SelectList(lst => lst.Select(x => x.Id)
                                          .Select(x => x.Name))
                    .List<object[]>()
                    .Select(x => new PriceListSalesDTO { PriceListId = Convert.ToInt32(x[0]), PriceListName = Convert.ToString(x[1]) });

            }

            /// <summary>
            /// Loads sales per price list and product without any price list deletion filter; rows
            /// for price lists missing from the totals are simply never picked up by the merge.
            /// </summary>
            private IEnumerable<PriceListSalesDTO> GetProductSales()
            {
                // Explicit column aliases let AddScalar bind each column by name and type, so the
                // returned arrays have a fixed order and typed values.
                var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	ps.PRICELISTID as ""PriceListId"",
	ps.PRODUCTID as ""ProductId"",
	ps.PRODUCTNAME as ""ProductName"",
	sum(ps.NETAmount) as ""ProductNetSales"",
	sum(ps.GROSSAmount) as ""ProductGrossSales"",
    sum(ps.QUANTITY) as ""ProductQuantity""
from
    ProductSales ps
where 
	 ps.BusinessDay between :from and :to and
	 ps.InvoiceProfile = :profile and
	 ps.PosGroupId in (:posGroupsIds)
group by
      ps.PriceListId,
      ps.PRODUCTID,
      ps.PRODUCTNAME
")
                    .AddScalar("PriceListId", NHibernateUtil.Int32)
                    .AddScalar("ProductId", NHibernateUtil.Int32)
                    .AddScalar("ProductName", NHibernateUtil.String)
                    .AddScalar("ProductNetSales", NHibernateUtil.Decimal)
                    .AddScalar("ProductGrossSales", NHibernateUtil.Decimal)
                    .AddScalar("ProductQuantity", NHibernateUtil.Decimal)
                    .SetParameter<DateTime>("from", fromDate)
                    .SetParameter<DateTime>("to", toDate)
                    .SetParameter<InvoiceProfile>("profile", profile)
                    .SetParameterList("posGroupsIds", posGroupsIds)
                    .List<object[]>();

                // Reuses the price list DTO only to carry the product-level fields; price list
                // totals stay unset here and are copied in during the merge.
                var list = result.Select(row => new PriceListSalesDTO
                {
                    PriceListId = Convert.ToInt32(row[0]),
                    ProductId = Convert.ToInt32(row[1]),
                    ProductName = Convert.ToString(row[2]),
                    ProductNetAmount = Convert.ToDecimal(row[3]),
                    ProductGrossAmount = Convert.ToDecimal(row[4]),
                    ProductQuantity = Convert.ToDecimal(row[5])
                });

                // Materialising the list means the per-price-list filtering in the merge reuses
                // these objects instead of converting the rows again each time.
                return list.ToList();
            }

            /// <summary>
            /// For each price list, keeps its products ordered by quantity, largest first, and cuts
            /// the list at 15. Each kept product becomes a row that repeats the price list totals.
            /// For example, a list with 20 products yields 15 rows and a list with none yields one
            /// placeholder row. Products tied on quantity keep the order they came back from the
            /// query, because OrderByDescending is stable.
            /// </summary>
            private static IList<PriceListSalesDTO> TakeTop15ProductsByPriceListSales(IEnumerable<PriceListSalesDTO> priceListSales, IEnumerable<PriceListSalesDTO> productSales)
            {

                var listDto = new List<PriceListSalesDTO>();
                foreach (var sale in priceListSales)
                {
                    // This sequence is deferred, so the filter and sort run once for Any and again
                    // for AddRange.
                    var topProducts = productSales.Where(x => x.PriceListId == sale.PriceListId).OrderByDescending(x => x.ProductQuantity).Take(15);
                    if (!topProducts.Any())
                    {
                        // Keeps price lists without product sales visible in the report as a
                        // single row instead of dropping them.
                        listDto.Add(CreateEmptyPriceListSale(sale));
                        continue;
                    }
                    // Every row for a price list repeats the same totals, so summing NetSales or
                    // GrossSales over output rows counts each list once per product row.
                    listDto.AddRange(topProducts.Select(product => new PriceListSalesDTO
                    {
                        PriceListId = sale.PriceListId,
                        GrossSales = sale.GrossSales,
                        InvoiceCount = sale.InvoiceCount,
                        NetSales = sale.NetSales,
                        PriceListName = sale.PriceListName,
                        ProductGrossAmount = product.ProductGrossAmount,
                        ProductId = product.ProductId,
                        ProductName = product.ProductName,
                        ProductNetAmount = product.ProductNetAmount,
                        ProductQuantity = product.ProductQuantity
                    }));
                }

                return listDto;
            }

            /// <summary>
            /// Copies the price list totals and marks the row with ProductId -1 so consumers can
            /// tell it holds no product figures.
            /// </summary>
            private static PriceListSalesDTO CreateEmptyPriceListSale(PriceListSalesDTO sale)
            {
                return new PriceListSalesDTO
                {
                    PriceListId = sale.PriceListId,
                    GrossSales = sale.GrossSales,
                    InvoiceCount = sale.InvoiceCount,
                    NetSales = sale.NetSales,
                    PriceListName = sale.PriceListName,
                    ProductId = -1
                };
            }
        }

        /// <summary>
        /// Builds one stock row for each product under stock control in each warehouse. It combines
        /// four result sets in order: products, movements, the latest purchases and the stock
        /// limits, each joined on product and warehouse. Missing matches fall back to zero or null.
        /// </summary>
        private class ProductStocksQuery
        {
            /// <summary>
            /// Cross joins warehouses with products so that every stock-controlled product gets a
            /// row in every warehouse, even with no movements there. The family shown is the parent
            /// family when one exists, otherwise the product's own family, otherwise 0 and an empty
            /// name. Supplier ids are collapsed into one comma-separated string, and grouping
            /// removes the extra rows the supplier join would add. Products deleted before the end
            /// of the range are left out.
            /// </summary>
            private const string SQL_PRODUCT =
            @"
			select
	            p.Id as ""Id"",
	            p.Name as ""Name"",
				w.Id ""WarehouseId"",
				w.Name ""WarehouseName"",
				p.CostPrice as ""CostPrice"",
				coalesce(pf.Id, f.Id, 0) as ""FamilyId"",
				coalesce(pf.Name, f.Name, '') as ""FamilyName"",
				list(DISTINCT rs.SupplierId, ',') as ""SupplierIds""
			from
				Warehouse w cross join Product p
				left join Family f on f.Id = p.FamilyId
				left join Family pf on pf.Id = f.ParentFamilyId
				left join ProductRegularSupplier rs on rs.ProductId = p.Id
			where
				(p.DeletionDate is null or p.DeletionDate >= :to) and 
				p.HasStockControl = 1 and p.Origin <> 2
			group by
				p.Id,
				p.Name,
				p.CostPrice,
				p.FamilyId,
				pf.Id,
				pf.Name,
				f.Id,
				f.Name,
				w.Id,
				w.Name";

            /// <summary>
            /// Sums signed movement quantities up to each boundary: for example, +10 before from
            /// and -3 between from and to give an initial stock of 10 and a final stock of 7. A
            /// movement dated exactly at from counts toward the initial stock as well.
            /// </summary>
            private const string SQL_PRODUCT_STOCKS =
            @"
select distinct
	m.ProductId ""ProductId"",
	m.WarehouseId ""WarehouseId"",
	sum(case when m.""Date"" <= :from then m.QuantityInSaleUnit else 0 end) ""InitialStock"",
	sum(case when m.""Date"" <= :to then m.QuantityInSaleUnit else 0 end) ""FinalStock"" 
from	
	Movement m 
where
	-- En teoría siempre to >= from, pero por si acaso
	m.""Date"" <= :from or m.""Date"" <= :to
group by 
	m.ProductId,
	m.WarehouseId";

            /// <summary>
            /// Returns every purchase line up to the range end, newest first by date and then by
            /// note id, so the first line per product after grouping is the most recent one.
            /// </summary>
            private const string SQL_PRODUCT_PURCHASES =
                        @"
			select
				l.ProductId ""ProductId"",
				n.WarehouseId ""WarehouseId"",
				n.""Date"" ""PurchaseDate"",
				l.PricePerPurchaseUnit ""PricePerPurchaseUnit""
			from
				IncomingDeliveryNote n
				inner join IncomingDeliveryNoteLine l on n.Id = l.IncomingDeliveryNoteId
			where
				n.""Date"" <= :to  
			order by n.""Date"" desc, n.Id desc
			";

            /// <summary>
            /// Keeps only storage options with no size or colour, that is, limits set for the
            /// product as a whole in a warehouse.
            /// </summary>
            private const string SQL_STOCK_RANGE =
                        @"
			select
				sr.ProductId ""ProductId"",
				sr.WarehouseId ""WarehouseId"",
				sr.MinStock ""MinStock"",
				sr.MaxStock ""MaxStock""
			from
				StorageOptions sr
			where
				sr.SizeId is null and sr.ColorId is null
			";

            private readonly DateTime toDate;
            /// <summary>
            /// Unlike the other query classes, the start is kept with its time of day, so stock at
            /// from is measured at that exact instant rather than at midnight.
            /// </summary>
            private readonly DateTime fromDate;

            public ProductStocksQuery(DateTime from, DateTime to)
            {
                this.fromDate = from;
                // End of the to day, as in the other queries: 23:59:59 of the given date.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
            }

            /// <summary>
            /// Reads a field from an optional join partner, or returns a default when the partner
            /// is null; the default is a delegate, so it is only evaluated when needed.
            /// </summary>
            private static R IsNull<T, R>(T value, Func<T, R> selector, Func<R> defaultValue) where T : class
            {
                if (null == value)
                    return defaultValue();

                return selector(value);
            }

            public IList<ProductStocksDTO> GetResults()
            {
                // Family id, family name and supplier ids are checked for null before conversion
                // so missing values become 0 or empty strings.
                var products = UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT)
                    .AddScalar("Id", NHibernateUtil.Int32)
                    .AddScalar("Name", NHibernateUtil.String)
                    .AddScalar("WarehouseId", NHibernateUtil.Int32)
                    .AddScalar("WarehouseName", NHibernateUtil.String)
                    .AddScalar("CostPrice", NHibernateUtil.Decimal)
                    .AddScalar("FamilyId", NHibernateUtil.Int32)
                    .AddScalar("FamilyName", NHibernateUtil.String)
                    .AddScalar("SupplierIds", NHibernateUtil.String)
                    .SetParameter<DateTime>("to", toDate)
                    .List<object[]>()
                    .Select(row => new
                                       {
                                           ProductId = Convert.ToInt32(row[0]),
                                           ProductName = Convert.ToString(row[1]),
                                           WarehouseId = Convert.ToInt32(row[2]),
                                           WarehouseName = Convert.ToString(row[3]),
                                           CostPrice = Convert.ToDecimal(row[4]),
                                           FamilyId = row[5] == null ? 0 : Convert.ToInt32(row[5]),
                                           FamilyName = row[6] == null ? "" : Convert.ToString(row[6]),
                                           SupplierIds = row[7] == null ? "" : Convert.ToString(row[7])
                                       }).ToList();

                // Loads initial and final stock for each product and warehouse pair that has
                // movements up to the later of the two boundaries.
                var stocks =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_STOCKS)
                        .AddScalar("ProductId", NHibernateUtil.Int32)
                        .AddScalar("WarehouseId", NHibernateUtil.Int32)
                        .AddScalar("InitialStock", NHibernateUtil.Decimal)
                        .AddScalar("FinalStock", NHibernateUtil.Decimal)
                        .SetParameter<DateTime>("from", fromDate)
                        .SetParameter<DateTime>("to", toDate)
                        .List<object[]>()
                        .Select(row => new
                                           {
                                               ProductId = Convert.ToInt32(row[0]),
                                               WarehouseId = Convert.ToInt32(row[1]),
                                               InitialStock = Convert.ToDecimal(row[2]),
                                               FinalStock = Convert.ToDecimal(row[3])
                                           }).ToList();

                // Pairs with no movement rows get an initial and final stock of zero instead of
                // being dropped.
                var productsWithStock = products
                    .LeftJoin(stocks,
                      p => new { p.ProductId, p.WarehouseId },
                      s => new { s.ProductId, s.WarehouseId },
                      (p, s) =>
                        new
                        {
                            p.ProductId,
                            p.ProductName,
                            p.WarehouseId,
                            p.WarehouseName,
                            p.CostPrice,
                            p.FamilyId,
                            p.FamilyName,
                            p.SupplierIds,
                            InitialStock = IsNull(s, x => x.InitialStock, () => 0),
                            FinalStock = IsNull(s, x => x.FinalStock, () => 0)
                        })
                    .ToList();

                // Purchases are grouped by product only, so each product keeps just its newest
                // purchase across all warehouses. The join below matches that purchase only to its
                // own warehouse, so the product's rows in other warehouses get no purchase date
                // and a price of zero. First relies on GroupBy keeping the query's newest-first
                // order within each group.
                var purchases =
                    (from row in UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_PURCHASES)
                            .AddScalar("ProductId", NHibernateUtil.Int32)
                            .AddScalar("WarehouseId", NHibernateUtil.Int32)
                            .AddScalar("PurchaseDate", NHibernateUtil.DateTime)
                            .AddScalar("PricePerPurchaseUnit", NHibernateUtil.Decimal)
                     .SetParameter<DateTime>("to", toDate)
                     .List<object[]>()
                     select new
                         {
                             ProductId = Convert.ToInt32(row[0]),
                             WarehouseId = Convert.ToInt32(row[1]),
                             PurchaseDate = Convert.ToDateTime(row[2]),
                             PricePerPurchaseUnit = Convert.ToDecimal(row[3]),
                         }).ToList()
                     .GroupBy(x => x.ProductId)
                     .Select(x => x.First()).ToList();

                // Adds the last purchase to each stock row; rows with no matching purchase keep
                // going with null and zero values.
                var productsWithLastPurchase = productsWithStock
                    .LeftJoin(purchases,
                      ps => new { ps.ProductId, ps.WarehouseId },
                      pu => new { pu.ProductId, pu.WarehouseId },
                      (ps, pu) => new
                                      {
                                          ps.ProductId,
                                          ps.ProductName,
                                          ps.WarehouseId,
                                          ps.WarehouseName,
                                          ps.InitialStock,
                                          ps.FinalStock,
                                          ps.FamilyId,
                                          ps.FamilyName,
                                          ps.SupplierIds,
                                          ps.CostPrice,
                                          PurchaseDate = pu == null ? (DateTime?)null : pu.PurchaseDate,
                                          PricePerPurchaseUnit = pu != null ? pu.PricePerPurchaseUnit : 0M
                                      })
                    .ToList();

                // Stock limits are read without any date filter, as current settings.
                var stockRange =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_STOCK_RANGE)
                        .AddScalar("ProductId", NHibernateUtil.Int32)
                        .AddScalar("WarehouseId", NHibernateUtil.Int32)
                        .AddScalar("MinStock", NHibernateUtil.Decimal)
                        .AddScalar("MaxStock", NHibernateUtil.Decimal)
                        .List<object[]>()
                        .Select(row => new
                                           {
                                               ProductId = Convert.ToInt32(row[0]),
                                               WarehouseId = Convert.ToInt32(row[1]),
                                               MinStock = Convert.ToDecimal(row[2]),
                                               MaxStock = Convert.ToDecimal(row[3])
                                           }).ToList();

                // Rows without configured limits get a minimum and maximum of zero.
                var productsWithRange = productsWithLastPurchase
                    .LeftJoin(stockRange,
                        ps => new { ps.ProductId, ps.WarehouseId },
                        sr => new { sr.ProductId, sr.WarehouseId },
                        (ps, sr) =>
                        new
                        {
                            ps.ProductId,
                            ps.ProductName,
                            ps.WarehouseId,
                            ps.WarehouseName,
                            ps.FamilyId,
                            ps.FamilyName,
                            ps.SupplierIds,
                            ps.CostPrice,
                            MinStock = IsNull(sr, x => x.MinStock, () => 0),
                            MaxStock = IsNull(sr, x => x.MaxStock, () => 0),
                            ps.InitialStock,
                            ps.FinalStock,
                            LastPurchase = ps.PurchaseDate,
                            LastPurchasePrice = ps.PricePerPurchaseUnit
                        })
                    .ToList();

                // Location is always set to an empty string, since no query here reads it.
                return productsWithRange.Select(x => new ProductStocksDTO
                {
                   Id = x.ProductId,
                   Name = x.ProductName,
                   WarehouseId = x.WarehouseId,
                   WarehouseName = x.WarehouseName,
                   CostPrice = x.CostPrice,
                   MinStock = x.MinStock,
                   MaxStock = x.MaxStock,
                   InitialStock = x.InitialStock,
                   FinalStock = x.FinalStock,
                   LastPurchase = x.LastPurchase,
                   LastPurchasePrice = x.LastPurchasePrice,
                   FamilyId = x.FamilyId,
                   FamilyName = x.FamilyName,
                   SupplierIdsRawValue = x.SupplierIds,
                   Location = ""
                }).ToList();
            }
        }
        /// <summary>
        /// Builds a grid of business days and payment methods, fills in what was paid with each
        /// method per day, and attaches that day's invoice totals. Methods that were not used on a
        /// day still appear, with a zero amount.
        /// </summary>
        private class PaymentMethodSalesQuery
        {
            /// <summary>
            /// Takes every business day that has at least one matching invoice and crosses it with
            /// every payment method not deleted before the range start. Distinct removes the
            /// repeats the per-invoice cross join produces. This fixes the set of output rows.
            /// </summary>
            private const string SQL_ALL_PAYMENT_METHODS =
                      @"
			select distinct
				i.BusinessDay as BusinessDay,
				pm.Id as PaymentMethodId,
				pm.Name as PaymentMethod
			from
				Invoice i cross join PaymentMethod pm 
				inner join Pos p on i.PosId = p.Id and p.GroupId in (:posGroupsIds)
			where
				i.BusinessDay between :from and :to
				and i.Profile = :profile
				and (pm.DeletionDate is null or pm.DeletionDate >= :from)
				";

            /// <summary>
            /// Net amount per day and method is paid minus change, for example 100 paid with 20
            /// change counts as 80.
            /// </summary>
            private const string SQL_PAYMENT_METHODS_WITH_AMOUNT_BY_DAY =
                       @"
			select
				i.BusinessDay as BusinessDay,
				dp.MethodId as PaymentMethodId,
				sum(dp.PaidAmount - dp.ChangeAmount) as PaidAmount
			from
				Invoice i
				inner join DocumentPayment dp on i.Id = dp.InvoiceId
				inner join Pos p on i.PosId = p.Id
			where
				i.BusinessDay between :from and :to
				and i.Profile = :profile
				and p.GroupId in (:posGroupsIds)
			group by 
				i.BusinessDay,
				dp.MethodId
";

            /// <summary>
            /// Invoice count and totals per day under the same profile and POS group filter as the
            /// grid, so every grid day should find its totals.
            /// </summary>
            private const string SQL_INVOICES_AMOUNTS_BY_DAY =
                        @"
			select
				i.BusinessDay as BusinessDay,
				count(i.Id) as InvoiceCount,
				sum(i.Gross) as TotalGrossAmount,
				sum(i.Net) as TotalNetAmount
			from
				Invoice i
				inner join Pos p on i.PosId = p.Id
			where
				i.BusinessDay between :from and :to
				and i.Profile = :profile
				and p.GroupId in (:posGroupsIds)
			group by
				i.BusinessDay

";

            private readonly DateTime fromDate;
            private readonly DateTime toDate;
            private readonly InvoiceProfile profile;
            private readonly int[] posGroupsIds;

            public PaymentMethodSalesQuery(DateTime from, DateTime to, InvoiceProfile profile, int[] posGroupsIds)
            {
                // Start of the from day, so the whole first day is included.
                this.fromDate = from.Date;
                // Last second of the to day, which keeps the inclusive between covering the full
                // final day.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
                this.profile = profile;
                this.posGroupsIds = posGroupsIds;
            }

            public IList<PaymentMethodSalesDTO> GetResults()
            {
                // Query results come back as object arrays, and the typed scalars let them be
                // converted by position into the grid's anonymous rows.
                var allPaymentMethods =
                     UnitOfWork.CurrentSession.CreateSQLQuery(SQL_ALL_PAYMENT_METHODS)
                     .AddScalar("BusinessDay", NHibernateUtil.DateTime)
                     .AddScalar("PaymentMethodId", NHibernateUtil.Int32)
                     .AddScalar("PaymentMethod", NHibernateUtil.String)
                         .SetParameter<DateTime>("from", fromDate)
                         .SetParameter<DateTime>("to", toDate)
                         .SetParameter<InvoiceProfile>("profile", profile)
                         .SetParameterList("posGroupsIds", posGroupsIds)
                         .List<object[]>()
                         .Select(row => new
                         {
                             BusinessDay = Convert.ToDateTime(row[0]),
                             PaymentMethodId = Convert.ToInt32(row[1]),
                             PaymentMethod = Convert.ToString(row[2])
                         }).ToList();

                var paymentMethodsWithAmountPerDay =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PAYMENT_METHODS_WITH_AMOUNT_BY_DAY)
                    .AddScalar("BusinessDay", NHibernateUtil.DateTime)
                    .AddScalar("PaymentMethodId", NHibernateUtil.Int32)
                    .AddScalar("PaidAmount", NHibernateUtil.Decimal)
                    .SetParameter<DateTime>("from", fromDate)
                    .SetParameter<DateTime>("to", toDate)
                    .SetParameter<InvoiceProfile>("profile", profile)
                    .SetParameterList("posGroupsIds", posGroupsIds)
                    .List<object[]>()
                    .Select(row => new
                    {
                        BusinessDay = Convert.ToDateTime(row[0]),
                        PaymentMethodId = Convert.ToInt32(row[1]),
                        PaidAmount = Convert.ToDecimal(row[2])
                    }).ToList();

                var invoicesAmountsPerDay =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_INVOICES_AMOUNTS_BY_DAY)
                         .AddScalar("BusinessDay", NHibernateUtil.DateTime)
                         .AddScalar("InvoiceCount", NHibernateUtil.Int32)
                         .AddScalar("TotalGrossAmount", NHibernateUtil.Decimal)
                         .AddScalar("TotalNetAmount", NHibernateUtil.Decimal)
                         .SetParameter<DateTime>("from", fromDate)
                         .SetParameter<DateTime>("to", toDate)
                         .SetParameter<InvoiceProfile>("profile", profile)
                         .SetParameterList("posGroupsIds", posGroupsIds)
                         .List<object[]>()
                         .Select(row => new
                         {
                             BusinessDay = Convert.ToDateTime(row[0]),
                             InvoiceCount = Convert.ToInt32(row[1]),
                             TotalGrossAmount = Convert.ToDecimal(row[2]),
                             TotalNetAmount = Convert.ToDecimal(row[3]),
                         }).ToList();


                // Joins on method and day; a method with no payments that day gets a paid amount
                // of zero, so no grid row is lost.
                var paymentMethodsWithAmountTotal = allPaymentMethods
                    .LeftJoin(paymentMethodsWithAmountPerDay,
                        pm => new { pm.PaymentMethodId, pm.BusinessDay },
                        pa => new { pa.PaymentMethodId, pa.BusinessDay },
                        (pm, pa) => new
                        {
                            pm.BusinessDay,
                            pm.PaymentMethod,
                            PaidAmount = IsNull(pa, x => x.PaidAmount, () => 0M)
                        })
                    .ToList();

                // Each day's invoice count and totals are repeated on every method row of that
                // day, so summing them over methods multiplies the day total by the number of
                // methods.
                var salesDTO = paymentMethodsWithAmountTotal
                    .LeftJoin(invoicesAmountsPerDay,
                        pmt => new { pmt.BusinessDay },
                        tbd => new { tbd.BusinessDay },
                        (pmt, tbd) => new
                        {
                            pmt.BusinessDay,
                            pmt.PaymentMethod,
                            pmt.PaidAmount,
                            InvoiceCount = IsNull(tbd, x => x.InvoiceCount, () => 0),
                            TotalNetAmount = IsNull(tbd, x => x.TotalNetAmount, () => 0M),
                            TotalGrossAmount = IsNull(tbd, x => x.TotalGrossAmount, () => 0M)
                        })
                    .ToList();

                var result = salesDTO.Select(row => new PaymentMethodSalesDTO
                {
                    BusinessDay = row.BusinessDay,
                    PaymentMethod = row.PaymentMethod,
                    PaidAmount = row.PaidAmount,
                    InvoiceCount = row.InvoiceCount,
                    TotalNetAmount = row.TotalNetAmount,
                    TotalGrossAmount = row.TotalGrossAmount
                })
                .ToList();

                return result;
            }

            /// <summary>
            /// Same null fallback helper as in the other query classes: evaluates the selector, or
            /// calls the default delegate when the joined value is null.
            /// </summary>
            private static R IsNull<T, R>(T value, Func<T, R> selector, Func<R> defaultValue) where T : class
            {
                if (null == value)
                    return defaultValue();

                return selector(value);
            }
        }

        /// <summary>
        /// Lists products by size and colour by joining what was sold in the range with the product
        /// catalog. Each key from either side yields one row, with zeros for unsold catalog items
        /// and a -1 product id for sales that match no catalog row.
        /// </summary>
        private class ProductSalesQuery
        {
            /// <summary>
            /// Groups sales by product, size, colour and the barcode found, so each variant sold
            /// gives its own row. A sale with size and colour nonzero looks up that variant's
            /// barcode; a sale with both zero looks up the product's main barcode. When nothing
            /// matches, the barcode is an empty string. Cost is quantity times unit cost, summed
            /// over the lines.
            /// </summary>
            private const string SQL_PRODUCT_SALES =
                @"
			select
	            ps.ProductId as ""ProductId"",
	            ps.ProductName as ""ProductName"",
				ps.SizeId as ""SizeId"",
				ps.SizeName as ""SizeName"",
				ps.ColorId as ""ColorId"",
				ps.ColorName as ""ColorName"",
	            sum(ps.Quantity) as ""TotalQuantity"",
				sum(ps.Quantity * ps.UnitCostPrice) as ""CostAmount"",
				sum(ps.NetAmount) as ""NetAmount"",
				sum(ps.GrossAmount) as ""GrossAmount"",
				coalesce(pb.""Value"", '') as ""Barcode""
           from
				ProductSales ps
				left outer join ProductBarcode pb on 
					ps.ProductId = pb.ProductId
					and (
						-- Si se vendió con tallas y colores, cojo ese código de barras (si existe)
						(ps.SizeId <> 0 and ps.ColorId <> 0 and ps.SizeId = pb.SizeId and ps.ColorId = pb.ColorId)
						-- Si no se vendió con tallas y colores, cojo el código de barras principal
						or (ps.SizeId = 0 and ps.ColorId = 0 and pb.BarcodeIndex = 0 and pb.SizeId is null and pb.ColorId is null)
					)
           where
	           ps.BusinessDay between :from and :to and
	           ps.InvoiceProfile = :profile and
			   ps.PosGroupId in (:posGroupsIds)
           group by
				ps.ProductId,
				ps.ProductName,
				ps.SizeId,
				ps.SizeName,
				ps.ColorId,
				ps.ColorName,
				coalesce(pb.""Value"", '')";

            /// <summary>
            /// Returns the catalog: products not deleted before the range start, each with every
            /// size and colour combination of its groups when it is sold by size and colour. Other
            /// products get one row with size and colour 0 and empty names. Family falls back to 0
            /// and '---', and the barcode can be null.
            /// </summary>
            private const string SQL_PRODUCT_WITH_FAMILIES =
@"
select 
	coalesce(f.Id, 0) as ""FamilyId"",
	coalesce(f.""NAME"", '---') as ""FamilyName"",
	p.Id as ""ProductId"",
	p.""NAME"" as ""ProductName"",
	coalesce(size.Id, 0) as ""SizeId"",
	coalesce(size.Name, '') as ""SizeName"",
	coalesce(color.Id, 0) as ""ColorId"",
	coalesce(color.Name, '') as ""ColorName"",
	pb.""Value"" as ""ProductBarcode""
from 
Product p
	left outer join Size size on size.SizeGroupId = p.SizeGroupId and p.IsSoldBySizeAndColor = 1
	left outer join Color color on color.ColorGroupId = p.ColorGroupId and p.IsSoldBySizeAndColor = 1
	left outer join Family f
		on p.FamilyId = f.Id
	left outer join ProductBarcode pb on
		p.Id = pb.ProductId
		and (
			-- Si tengo talla y color, cojo ese código de barras
			(size.Id is not null and color.Id is not null and size.Id = pb.SizeId and color.Id = pb.ColorId )
			-- Si no tengo talla y color, cojo el principal
			or (size.Id is null and color.Id is null and pb.BarcodeIndex = 0 and pb.ColorId is null and pb.SizeId is null)
		)
where 
	p.DeletionDate is null or p.DeletionDate >= :from
";
            private readonly DateTime fromDate;
            private readonly DateTime toDate;
            private readonly InvoiceProfile profile;
            private readonly int[] posGroupsIds;

            public ProductSalesQuery(DateTime from, DateTime to, InvoiceProfile profile, int[] posGroupsIds)
            {
                // Start of the from day; the catalog query also uses this value to keep products
                // deleted on or after it.
                this.fromDate = from.Date;
                // End of the to day, so the inclusive between covers it fully.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
                this.profile = profile;
                this.posGroupsIds = posGroupsIds;
            }

            /// <summary>
            /// Null fallback for the full outer join, where either side of a pair may be missing.
            /// </summary>
            private static R IsNull<T, R>(T value, Func<T, R> selector, Func<R> defaultValue) where T : class
            {
                if (null == value)
                    return defaultValue();

                return selector(value);
            }

            public IList<ProductSalesDTO> GetResults()
            {
                // Loads sales rows by position into an anonymous type; the key fields used in the
                // join below come from here.
                var productSales =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_SALES)
                         .AddScalar("ProductId", NHibernateUtil.Int32)
                         .AddScalar("ProductName", NHibernateUtil.String)
                         .AddScalar("SizeId", NHibernateUtil.Int32)
                         .AddScalar("SizeName", NHibernateUtil.String)
                         .AddScalar("ColorId", NHibernateUtil.Int32)
                         .AddScalar("ColorName", NHibernateUtil.String)
                         .AddScalar("TotalQuantity", NHibernateUtil.Decimal)
                         .AddScalar("CostAmount", NHibernateUtil.Decimal)
                         .AddScalar("NetAmount", NHibernateUtil.Decimal)
                         .AddScalar("GrossAmount", NHibernateUtil.Decimal)
                         .AddScalar("Barcode", NHibernateUtil.String)
                         .SetParameter<DateTime>("from", fromDate)
                         .SetParameter<DateTime>("to", toDate)
                         .SetParameter<InvoiceProfile>("profile", profile)
                         .SetParameterList("posGroupsIds", posGroupsIds)
                         .List<object[]>()
                         .Select(row => new
                                            {
                                                ProductId = Convert.ToInt32(row[0]),
                                                ProductName = Convert.ToString(row[1]),
                                                SizeId = Convert.ToInt32(row[2]),
                                                SizeName = Convert.ToString(row[3]),
                                                ColorId = Convert.ToInt32(row[4]),
                                                ColorName = Convert.ToString(row[5]),
                                                ProductQuantity = Convert.ToDecimal(row[6]),
                                                ProductCostAmount = Convert.ToDecimal(row[7]),
                                                ProductNetAmount = Convert.ToDecimal(row[8]),
                                                ProductGrossAmount = Convert.ToDecimal(row[9]),
                                                ProductBarcode = Convert.ToString(row[10])
                                            }).ToList();

                // A null barcode becomes an empty string, since Convert.ToString of a null object
                // returns String.Empty.
                var productsWithFamilies =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_WITH_FAMILIES)
                        .AddScalar("FamilyId", NHibernateUtil.Int32)
                        .AddScalar("FamilyName", NHibernateUtil.String)
                        .AddScalar("ProductId", NHibernateUtil.Int32)
                        .AddScalar("ProductName", NHibernateUtil.String)
                        .AddScalar("SizeId", NHibernateUtil.Int32)
                        .AddScalar("SizeName", NHibernateUtil.String)
                        .AddScalar("ColorId", NHibernateUtil.Int32)
                        .AddScalar("ColorName", NHibernateUtil.String)
                         .AddScalar("ProductBarcode", NHibernateUtil.String)
                        .SetParameter<DateTime>("from", fromDate)
                        .List<object[]>()
                        .Select(row => new
                        {
                            FamilyId = Convert.ToInt32(row[0]),
                            FamilyName = Convert.ToString(row[1]),
                            ProductId = Convert.ToInt32(row[2]),
                            ProductName = Convert.ToString(row[3]),
                            SizeId = Convert.ToInt32(row[4]),
                            SizeName = Convert.ToString(row[5]),
                            ColorId = Convert.ToInt32(row[6]),
                            ColorName = Convert.ToString(row[7]),
                            ProductBarcode = Convert.ToString(row[8])
                        }).ToList();

                // A sale matches a catalog row only when product id, name, size id, colour id,
                // size name and colour name are all equal. A product whose name changed since it
                // was sold therefore shows twice: the sale with ProductId -1 and family '---', and
                // the catalog row with zero amounts. Matched rows take the barcode found by the
                // sales query, and unsold ones take the catalog barcode. Size and colour come from
                // the catalog when present, otherwise from the sale.
                var productAndFamiles = productSales
                    .FullOuterJoin(productsWithFamilies,
                        ps => new { ps.ProductId, ps.ProductName, ps.SizeId, ps.ColorId, ps.SizeName, ps.ColorName },
                        pf => new { pf.ProductId, pf.ProductName, pf.SizeId, pf.ColorId, pf.SizeName, pf.ColorName },
                        (ps, pf) => new
                                        {
                                            FamilyId = IsNull(pf, x => x.FamilyId, () => 0),
                                            FamilyName = IsNull(pf, x => x.FamilyName, () => "---"),
                                            ProductId = IsNull(pf, x => x.ProductId, () => -1),
                                            ProductName = IsNull(pf, x => x.ProductName, () => ps.ProductName),
                                            ProductQuantity = IsNull(ps, x => x.ProductQuantity, () => 0M),
                                            ProductCostAmount = IsNull(ps, x => x.ProductCostAmount, () => 0M),
                                            ProductNetAmount = IsNull(ps, _ => _.ProductNetAmount, () => 0M),
                                            ProductGrossAmount = IsNull(ps, x => x.ProductGrossAmount, () => 0M),
                                            ProductBarcode = IsNull(ps, x => x.ProductBarcode, () => pf != null ? pf.ProductBarcode : ""),
                                            SizeId = IsNull(pf, x => x.SizeId, () => IsNull(ps, x => x.SizeId, () => 0)),
                                            SizeName = IsNull(pf, x => x.SizeName, () => IsNull(ps, x => x.SizeName, () => "")),
                                            ColorId = IsNull(pf, x => x.ColorId, () => IsNull(ps, x => x.ColorId, () => 0)),
                                            ColorName = IsNull(pf, x => x.ColorName, () => IsNull(ps, x => x.ColorName, () => "")),
                                        })
                    .ToList();

                // Copies the joined values unchanged; unmatched sales keep ProductId -1 here, as
                // nothing filters them out.
                var result = productAndFamiles.Select(row => new ProductSalesDTO
                {
                    FamilyId = row.FamilyId,
                    FamilyName = row.FamilyName,
                    ProductId = row.ProductId,
                    ProductName = row.ProductName,
                    ProductBarcode = row.ProductBarcode,
                    ProductQuantity = row.ProductQuantity,
                    ProductCostAmount = row.ProductCostAmount,
                    ProductNetAmount = row.ProductNetAmount,
                    ProductGrossAmount = row.ProductGrossAmount,
                    SizeId = row.SizeId,
                    SizeName = row.SizeName,
                    ColorId = row.ColorId,
                    ColorName = row.ColorName
                }).ToList();
                return result;
            }
        }

        /// <summary>
        /// Adds up sales per product and spreads them over the product's categories. Catalog
        /// products with no sales appear with zero amounts, and sales of products without a
        /// category are dropped.
        /// </summary>
        private class ProductSalesByCategoryQuery
        {
            /// <summary>
            /// Totals per product only, without size or colour; cost is quantity times unit cost,
            /// summed.
            /// </summary>
            private const string SQL_PRODUCT_SALES =
            @"
			select 
				ProductId, 
				ProductName, 
				sum(Quantity) TotalQuantity,
				sum(Quantity*UnitCostPrice) as CostAmount,
				sum(NetAmount) NetAmount,
				sum(GrossAmount) GrossAmount
			from
				ProductSales
			where
				InvoiceProfile = :profile and
				BusinessDay between :from and :to and
				PosGroupId in (:posGroupsIds)
			group by
				ProductId,
				ProductName
";

            /// <summary>
            /// Inner joins give one row for each product and category pair, so products without a
            /// category are absent and a product in several categories appears several times.
            /// </summary>
            private const string SQL_PRODUCT_WITH_CATEGORIES =
@"
select 
	c.Id as ""CategoryId"",
	c.""NAME"" as ""CategoryName"",
	p.Id as ""ProductId"",
	p.""NAME"" as ""ProductName""
from 
	Product p
	inner join ProductCategory pc
		on pc.ProductId = p.Id
	inner join Category c
		on c.Id = pc.CategoryId
where 
	(p.DeletionDate is null or p.DeletionDate >= :from)
";
            private readonly DateTime fromDate;
            private readonly DateTime toDate;
            private readonly InvoiceProfile profile;
            private readonly int[] posGroupsIds;

            public ProductSalesByCategoryQuery(DateTime from, DateTime to, InvoiceProfile profile, int[] posGroupsIds)
            {
                // Start of the from day, also used as the cut-off for deleted products in the
                // category query.
                this.fromDate = from.Date;
                // End of the to day, so the last day is fully included.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
                this.profile = profile;
                this.posGroupsIds = posGroupsIds;
            }

            public IList<ProductSalesByCategoryDTO> GetResults()
            {
                // Sales totals per product, converted by position; these are the values repeated
                // on each category row below.
                var productSales =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_SALES)
                         .AddScalar("ProductId", NHibernateUtil.Int32)
                         .AddScalar("ProductName", NHibernateUtil.String)
                         .AddScalar("TotalQuantity", NHibernateUtil.Decimal)
                         .AddScalar("CostAmount", NHibernateUtil.Decimal)
                         .AddScalar("NetAmount", NHibernateUtil.Decimal)
                         .AddScalar("GrossAmount", NHibernateUtil.Decimal)
                         .SetParameter<DateTime>("from", fromDate)
                         .SetParameter<DateTime>("to", toDate)
                         .SetParameter<InvoiceProfile>("profile", profile)
                         .SetParameterList("posGroupsIds", posGroupsIds)
                         .List<object[]>()
                         .Select(row => new
                                            {
                                                ProductId = Convert.ToInt32(row[0]),
                                                ProductName = Convert.ToString(row[1]),
                                                ProductQuantity = Convert.ToDecimal(row[2]),
                                                ProductCostAmount = Convert.ToDecimal(row[3]),
                                                ProductNetAmount = Convert.ToDecimal(row[4]),
                                                ProductGrossAmount = Convert.ToDecimal(row[5])
                                            }).ToList();

                var productsWithFamilies =
                    UnitOfWork.CurrentSession.CreateSQLQuery(SQL_PRODUCT_WITH_CATEGORIES)
                        .AddScalar("CategoryId", NHibernateUtil.Int32)
                        .AddScalar("CategoryName", NHibernateUtil.String)
                        .AddScalar("ProductId", NHibernateUtil.Int32)
                        .AddScalar("ProductName", NHibernateUtil.String)
                        .SetParameter<DateTime>("from", fromDate)
                        .List<object[]>()
                        .Select(row => new
                                           {
                                               CategoryId = Convert.ToInt32(row[0]),
                                               CategoryName = Convert.ToString(row[1]),
                                               ProductId = Convert.ToInt32(row[2]),
                                               ProductName = Convert.ToString(row[3])
                                           }).ToList();

                // Joins on product id alone, so a product in two categories gets its full sales on
                // both rows; summing over categories counts it twice. Sales without a category row
                // get ProductId -1 and are then removed by the Where.
                var productAndCategories = productSales
                    .FullOuterJoin(productsWithFamilies,
                        ps => new { ps.ProductId },
                        pf => new { pf.ProductId },
                        (ps, pf) => new
                                        {
                                            CategoryId = IsNull(pf, x => x.CategoryId, () => 0),
                                            CategoryName = IsNull(pf, x => x.CategoryName, () => "---"),
                                            ProductId = IsNull(pf, x => x.ProductId, () => -1),
                                            ProductName = IsNull(pf, x => x.ProductName, () => ps.ProductName),
                                            ProductQuantity = IsNull(ps, x => x.ProductQuantity, () => 0M),
                                            ProductCostAmount = IsNull(ps, x => x.ProductCostAmount, () => 0M),
                                            ProductNetAmount = IsNull(ps, _ => _.ProductNetAmount, () => 0M),
                                            ProductGrossAmount = IsNull(ps, x => x.ProductGrossAmount, () => 0M)
                                        })
                            .Where(x => x.ProductId != -1)
                    .ToList();

                // Copies each surviving row into the DTO; unsold catalog products keep their zero
                // amounts.
                var result = productAndCategories.Select(row => new ProductSalesByCategoryDTO
                {
                    CategoryId = row.CategoryId,
                    CategoryName = row.CategoryName,
                    ProductId = row.ProductId,
                    ProductName = row.ProductName,
                    ProductQuantity = row.ProductQuantity,
                    ProductCostAmount = row.ProductCostAmount,
                    ProductNetAmount = row.ProductNetAmount,
                    ProductGrossAmount = row.ProductGrossAmount
                }).ToList();
                return result;
            }

            /// <summary>
            /// Null fallback for the outer join, returning the default when the side holding the
            /// field is missing.
            /// </summary>
            private static R IsNull<T, R>(T value, Func<T, R> selector, Func<R> defaultValue) where T : class
            {
                if (null == value)
                    return defaultValue();

                return selector(value);
            }
        }

        /// <summary>
        /// Builds the per-user report as a grid of users and payment methods. Later steps then fill
        /// in cancellation, invoice, delivery note, cash and payment figures on those same objects.
        /// </summary>
        private class UserSalesQuery
        {
            private readonly DateTime fromDate;
            private readonly DateTime toDate;
            private readonly InvoiceProfile profile;
            private readonly int[] posGroupsIds;

            public UserSalesQuery(DateTime from, DateTime to,InvoiceProfile profile, int[] posGroupsIds)
            {
                // Start of the from day; also the cut-off that keeps users and payment methods
                // deleted on or after it.
                this.fromDate = from.Date;
                // End of the to day, so every filter on business day covers it completely.
                this.toDate = to.Date.AddDays(1).AddSeconds(-1);
                this.posGroupsIds = posGroupsIds;
                this.profile = profile;
            }

            /// <summary>
            /// CreateDTOs must run first, because every later step only updates objects that
            /// already exist. The remaining steps write separate properties, so their order among
            /// themselves does not change the result. Every per-user figure is copied onto each of
            /// that user's method rows; only MethodTotalAmount differs between them.
            /// </summary>
            public IList<UserSalesDTO> GetResults()
            {
                var dtos = this.CreateDTOs();

                this.AddCancellations(dtos);
                // Invoice figures per document type are collected by one shared query; the
                // delegate decides which set of properties each type fills.
                this.AddInvoices(dtos, DocumentType.Ticket, (x, y) =>
                    {
                        x.BasicInvoiceCount = y.Count;
                        x.BasicInvoiceGrossAmount = y.GrossAmount;
                        x.BasicInvoiceNetAmount = y.NetAmount;
                    });
                this.AddInvoices(dtos, DocumentType.Invoice, (x, y) =>
                    {
                        x.StandardInvoiceCount = y.Count;
                        x.StandardInvoiceGrossAmount = y.GrossAmount;
                        x.StandardInvoiceNetAmount = y.NetAmount;
                    });
                this.AddInvoices(dtos, DocumentType.SimplifiedRefund, (x, y) =>
                    {
                        x.BasicRefundCount = y.Count;
                        x.BasicRefundGrossAmount = y.GrossAmount;
                        x.BasicRefundNetAmount = y.NetAmount;
                    });
                this.AddInvoices(dtos, DocumentType.Refund, (x, y) =>
                    {
                        x.StandardRefundCount = y.Count;
                        x.StandardRefundGrossAmount = y.GrossAmount;
                        x.StandardRefundNetAmount = y.NetAmount;
                    });
                // Unlike the invoice steps, delivery notes, cancellations and cash transactions
                // are not filtered by invoice profile.
                this.AddDeliveryNotes(dtos);
                this.AddIncomes(dtos);
                this.AddExpenses(dtos);
                this.AddPayments(dtos);

                return dtos;
            }

            /// <summary>
            /// Crosses users with payment methods; for example, 3 users and 4 methods give 12 rows.
            /// If either list is empty the result is empty and every later step has nothing to
            /// update.
            /// </summary>
            private UserSalesDTO[] CreateDTOs()
            {
                // DistinctRootEntity removes duplicate root entities from the list, so each user
                // yields one set of rows.
                var users = UnitOfWork.CurrentSession.QueryOver<User>().Where(x => x.DeletionDate == null || x.DeletionDate >= this.fromDate).TransformUsing(Transformers.DistinctRootEntity).List();
                var paymentMethods = UnitOfWork.CurrentSession.QueryOver<PaymentMethod>().Where(x => x.DeletionDate == null || x.DeletionDate >= this.fromDate).TransformUsing(Transformers.DistinctRootEntity).List();

                var result = users.SelectMany(user => paymentMethods, (user, paymentMethod) => new UserSalesDTO { UserId = user.Id, UserName = user.Name, MethodId = paymentMethod.Id, MethodName = paymentMethod.Name }).ToArray();

                return result;
            }

            /// <summary>
            /// Counts cancellations per user and sums the gross and net of the cancelled tickets.
            /// The range is applied to the ticket's business day and the POS group to the
            /// cancelling POS.
            /// </summary>
            private void AddCancellations(IEnumerable<UserSalesDTO> dtos)
            {
                var cancellations = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	c.UserId as UserId,
	count(c.Id) as CancellationCount,
	sum(t.Gross) as CancellationGrossAmount,
	sum(t.Net) as CancellationNetAmount
from
	Cancellation c 
	inner join Ticket t on t.Id = c.TicketId
	inner join Pos p on c.PosId = p.Id and p.GroupId in (:posGroupsIds)

where
	t.BusinessDay between :from and :to
group by 
	c.UserId")
                    .SetParameter<DateTime>("from", this.fromDate)
                    .SetParameter<DateTime>("to", this.toDate)
                    .SetParameterList("posGroupsIds", posGroupsIds)
                    .List<object[]>()
                    .Select(x => new UserCalculatedAmount(Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToDecimal(x[2]), Convert.ToDecimal(x[3])))
                    .ToDictionary(x => x.UserId, x => x);

                // Users without cancellations are skipped and keep whatever values their DTO had
                // on creation.
                foreach (var dto in dtos.Where(x => cancellations.ContainsKey(x.UserId)))
                {
                    dto.CancellationCount = cancellations[dto.UserId].Count;
                    dto.CancellationGrossAmount = cancellations[dto.UserId].GrossAmount;
                    dto.CancellationNetAmount = cancellations[dto.UserId].NetAmount;
                }
            }

            /// <summary>
            /// The null locals serve only as aliases for the QueryOver joins from delivery note to
            /// ticket, POS and POS group; they are never given a value.
            /// </summary>
            private void AddDeliveryNotes(IEnumerable<UserSalesDTO> dtos)
            {
                Ticket ticket = null;
                DeliveryNote deliveryNote = null;
                Pos pos = null;
                PosGroup posGroup = null;

                // Counts delivery notes per user and sums the amounts of their tickets, filtering
                // by ticket business day and POS group.
                var deliveryNotes = UnitOfWork.CurrentSession.QueryOver(() => deliveryNote)
                    .JoinAlias(() => deliveryNote.Ticket, () => ticket).JoinAlias(() => deliveryNote.Pos, () => pos).JoinAlias(() => pos.Group, () => posGroup)
                    .Where(x => (this.fromDate <= ticket.BusinessDay && ticket.BusinessDay <= this.toDate)  && posGroup.Id.IsIn(posGroupsIds))
                    .SelectList(lst => lst.SelectGroup(x => x.User.Id)
                        .SelectCount(x => x.Id)
                        .SelectSum(x => ticket.Amount.Gross)
                        .SelectSum(x => ticket.Amount.Net))
                    .List<object[]>()
                    .Select(x => new UserCalculatedAmount(Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToDecimal(x[2]), Convert.ToDecimal(x[3])))
                    .ToDictionary(x => x.UserId, x => x);

                foreach (var dto in dtos.Where(x => deliveryNotes.ContainsKey(x.UserId)))
                {
                    dto.DeliveryNoteCount = deliveryNotes[dto.UserId].Count;
                    dto.DeliveryNoteGrossAmount = deliveryNotes[dto.UserId].GrossAmount;
                    dto.DeliveryNoteNetAmount = deliveryNotes[dto.UserId].NetAmount;
                }
            }

            /// <summary>
            /// Groups invoices of the given document type and profile by user, with count, gross
            /// and net. The caller's delegate copies these into the matching properties, so one
            /// query serves four document types.
            /// </summary>
            private void AddInvoices(IEnumerable<UserSalesDTO> dtos, DocumentType type, Action<UserSalesDTO, UserCalculatedAmount> updateAmounts)
            {
                Invoice invoice = null;
                Pos pos = null;
                PosGroup posGroup = null;

                // The Where lambda mixes the row parameter with the aliases; QueryOver turns the
                // whole expression into SQL, including the IsIn list of group ids.
                var invoices = UnitOfWork.CurrentSession.QueryOver(() => invoice)
                    .JoinAlias(() => invoice.Pos, () => pos).JoinAlias(() => pos.Group, () => posGroup)
                    .Where(x => 
                                (this.fromDate <= x.BusinessDay && x.BusinessDay <= this.toDate) && 
                                x.Profile == profile &&
                                x.Type == type &&
                                posGroup.Id.IsIn(posGroupsIds))
                    .SelectList(lst => lst.SelectGroup(x => x.User.Id)
                        .SelectCount(x => x.Id)
                        .SelectSum(x => x.Amount.Gross)
                        .SelectSum(x => x.Amount.Net))
                    .List<object[]>()
                    .Select(x => new UserCalculatedAmount(Convert.ToInt32(x[0]), Convert.ToInt32(x[1]), Convert.ToDecimal(x[2]), Convert.ToDecimal(x[3])))
                    .ToDictionary(x => x.UserId, x => x);

                // ToList is needed because ForEach exists on List<T> and not on IEnumerable<T>.
                dtos.Where(x => invoices.ContainsKey(x.UserId)).ToList().ForEach(x => updateAmounts(x, invoices[x.UserId]));
            }

            /// <summary>
            /// Counts and sums cash transactions with an amount of zero or more as incomes, per
            /// user, in the range and POS groups.
            /// </summary>
            private void AddIncomes(IEnumerable<UserSalesDTO> dtos)
            {
                CashTransaction transaction = null;
                Pos pos = null;
                PosGroup posGroup = null;

                var incomes = UnitOfWork.CurrentSession.QueryOver(() => transaction)
                    .JoinAlias(() => transaction.Pos, () => pos)
                    .JoinAlias(() => pos.Group, () => posGroup)
                    .Where(x => (this.fromDate <= x.BusinessDay && x.BusinessDay <= this.toDate) && x.Amount >= 0 && posGroup.Id.IsIn(posGroupsIds))
                    .SelectList(lst => lst.SelectGroup(x => x.User.Id)
                        .SelectCount(x => x.Id)
                        .SelectSum(x => x.Amount))
                    .List<object[]>()
                    .Select(x => new { UserId = Convert.ToInt32(x[0]), Count = Convert.ToInt32(x[1]), Amount = Convert.ToDecimal(x[2]) })
                    .ToDictionary(x => x.UserId, x => x);

                foreach (var dto in dtos.Where(x => incomes.ContainsKey(x.UserId)))
                {
                    dto.IncomesCount = incomes[dto.UserId].Count;
                    dto.IncomesAmount = incomes[dto.UserId].Amount;
                }
            }

            /// <summary>
            /// Negative cash transactions count as expenses. Their sum is reported as a positive
            /// value: amounts of -20 and -5 sum to -25 and are stored as 25.
            /// </summary>
            private void AddExpenses(IEnumerable<UserSalesDTO> dtos)
            {
                CashTransaction transaction = null;
                Pos pos = null;
                PosGroup posGroup = null;

                var expenses = UnitOfWork.CurrentSession.QueryOver(() => transaction)
                    .JoinAlias(() => transaction.Pos, () => pos)
                    .JoinAlias(() => pos.Group, () => posGroup)
                    .Where(x => (this.fromDate <= x.BusinessDay && x.BusinessDay <= this.toDate) && x.Amount < 0 && posGroup.Id.IsIn(posGroupsIds))
                    .SelectList(lst => lst.SelectGroup(x => x.User.Id)
                        .SelectCount(x => x.Id)
                        .SelectSum(x => x.Amount))
                    .List<object[]>()
                    .Select(x => new { UserId = Convert.ToInt32(x[0]), Count = Convert.ToInt32(x[1]), Amount = Math.Abs(Convert.ToDecimal(x[2])) })
                    .ToDictionary(x => x.UserId, x => x);

                foreach (var dto in dtos.Where(x => expenses.ContainsKey(x.UserId)))
                {
                    dto.ExpensesCount = expenses[dto.UserId].Count;
                    dto.ExpensesAmount = expenses[dto.UserId].Amount;
                }
            }

            /// <summary>
            /// Sums paid and change amounts per user and payment method over invoices of the
            /// profile in the range and POS groups. Change is subtracted only for method id 1: for
            /// it, 50 paid with 10 change gives 40, while any other method with the same figures
            /// gives 50.
            /// </summary>
            private void AddPayments(IEnumerable<UserSalesDTO> dtos)
            {
                Invoice invoice = null;
                DocumentPayment payment = null;
                Pos pos = null;
                PosGroup posGroup = null;
               
                var payments = UnitOfWork.CurrentSession.QueryOver(() => invoice)
                    .JoinAlias(() => invoice.Payments, () => payment)
                    .JoinAlias(() => invoice.Pos, () => pos)
                    .JoinAlias(() => pos.Group, () => posGroup)
                    .Where(() => (this.fromDate <= invoice.BusinessDay && invoice.BusinessDay <= this.toDate) &&  invoice.Profile == profile && posGroup.Id.IsIn(posGroupsIds))
                    .SelectList(lst => lst.SelectGroup(() => invoice.User.Id)
                        .SelectGroup(() => payment.Method.Id)
                        .SelectSum(() => payment.PaidAmount)
                        .SelectSum(() => payment.ChangeAmount))
                    .List<object[]>()
                    .Select(x => new { UserId = Convert.ToInt32(x[0]), MethodId = Convert.ToInt32(x[1]), TotalAmount = (Convert.ToInt32(x[1]) == 1) ? Convert.ToDecimal(x[2]) - Convert.ToDecimal(x[3]) : Convert.ToDecimal(x[2]) })
                    .ToList();

                // Each row looks up its own user and method pair with a linear search; pairs
                // without payments get zero.
                foreach (var dto in dtos)
                {
                    var payment_ = payments.FirstOrDefault(x => x.UserId == dto.UserId && x.MethodId == dto.MethodId);
                    dto.MethodTotalAmount = payment_ == null ? 0 : payment_.TotalAmount;
                }
            }

            /// <summary>
            /// Carries one user's count and gross and net sums from an aggregate query. The
            /// constructor takes count before the amounts, matching the user, count, gross, net
            /// column order of the queries that build it.
            /// </summary>
            private class UserCalculatedAmount
            {
                public int UserId { get; set; }
                public decimal GrossAmount { get; set; }
                public decimal NetAmount { get; set; }
                public int Count { get; set; }

                public UserCalculatedAmount(int userId, int count, decimal grossAmount, decimal netAmount)
                {
                    this.UserId = userId;
                    this.NetAmount = netAmount;
                    this.GrossAmount = grossAmount;
                    this.Count = count;
                }
            }
        }
    }
}
