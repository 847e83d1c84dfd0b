/*
 * Reads products, sale formats, prices, stock, suppliers and categories for list, search, export,
 * inventory, purchase and production screens, and returns DTO arrays. Queries go through the
 * current unit-of-work session in three styles: named queries from queryProvider (some with
 * fragments spliced in through RewriteQuery), NHibernate SQL, HQL, criteria and QueryOver queries,
 * and raw ADO.NET commands on the session connection that are enlisted in the session transaction
 * first. Most product list finders build a FindAllParams and pass it to the private FindAll, which
 * runs one parameterised statement and, when asked, attaches each product's price lists from
 * GetAllPrices. Stock figures come from stockService and are matched onto rows by product, color
 * and size. Several id-based finders split their ids through Partition(500) and run one query per
 * group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHProductLoader : IProductLoader
	{
		/// <summary>
		/// Source of every named query used here; the named query texts themselves live outside
		/// this class.
		/// </summary>
		readonly IQueryProvider queryProvider;
		/// <summary>
		/// Only used by FindIngredientsById, where each product computes its weighted average cost
		/// price through it.
		/// </summary>
		readonly IMovementDAO movementDAO;
		/// <summary>
		/// Supplies current stock rows; the two export finders and GetDataSheet call it after their
		/// own queries have produced the product ids.
		/// </summary>
		readonly IStockService stockService;

		public NHProductLoader(IQueryProvider queryProvider, IMovementDAO movementDAO, IStockService stockService)
		{
			this.queryProvider = queryProvider;
			this.movementDAO = movementDAO;
			this.stockService = stockService;
		}

		/// <summary>
		/// Products of type "P" restricted to the given ids; an empty ids array makes FindAll
		/// filter on "-1" instead of dropping the id filter, while null would drop it.
		/// </summary>
		public ProductInListDTO[] FindProductsByIds(int[] ids, bool includePrices)
		{
			return FindAll(new FindAllParams { Discriminator = "P", IncludePrices = includePrices, Ids = ids });
		}

		/// <summary>
		/// Every live product of type "P"; maxProducts adds a top clause to the select, and null
		/// leaves the result unbounded.
		/// </summary>
		public ProductInListDTO[] FindAllProducts(bool includePrices, int? maxProducts = null)
		{
			return FindAll(new FindAllParams { Discriminator = "P", IncludePrices = includePrices, MaxProducts = maxProducts });
		}

		public MenuInListDTO[] FindAllMenus(bool includePrices, int? maxProducts = null)
		{
			var products = FindAll(new FindAllParams { Discriminator = "M", IncludePrices = includePrices, MaxProducts = maxProducts });
			// Menus come back from FindAll as ProductInListDTO rows, so only the fields listed
			// here are copied onto MenuInListDTO; any other list column is dropped.
			return products.Select(x => new MenuInListDTO
			{
				Id = x.Id,
				CategorySummary = x.CategorySummary,
				FamilyId = x.FamilyId,
				Family = x.Family,
				Name = x.Name,
				Prices = x.Prices,
				Vat = x.Vat,
				SaleableAsMain = x.SaleableAsMain
			}).ToArray();
		}

		public ProductInListDTO[] FindProductsByText(string text, bool includePrices, int maxProducts)
		{
			return FindAll(new FindAllParams { Discriminator = "P", IncludePrices = includePrices, MaxProducts = maxProducts, TextFilter = text });
		}

		public ProductInListDTO[] FindForDataSheetByText(string text, int maxProducts)
		{
			return FindAll(new FindAllParams { IncludePrices = false, MaxProducts = maxProducts, TextFilter = text });
		}

		public MenuInListDTO[] FindMenusByText(string text, bool includePrices, int maxProducts)
		{
			var products = FindAll(new FindAllParams { Discriminator = "M", IncludePrices = includePrices, MaxProducts = maxProducts, TextFilter = text });
			return products.Select(x => new MenuInListDTO
			{
				Id = x.Id,
				CategorySummary = x.CategorySummary,
				FamilyId = x.FamilyId,
				Family = x.Family,
				Name = x.Name,
				Prices = x.Prices,
				Vat = x.Vat,
				SaleableAsMain = x.SaleableAsMain

			}).ToArray();
		}

		public ProductInListDTO[] FindAllRecipes(bool includePrices)
		{
			// Restricts by origin instead of ids; the origins become a comma-joined list of their
			// integer values, matched against p.Origin in the SQL.
			var @params = new FindAllParams { Discriminator = "P", Origins = new[] { ProductOrigin.RecipeAuto, ProductOrigin.RecipeManual }, IncludePrices = includePrices };
			return FindAll(@params);
		}

		public ProductToExportDTO[] FindToExportPurchase(int[] familyIds, int[] categoryIds, int warehouseId, ProductExportFormat format)
		{
			// Returns an empty array without touching the database when either filter list is
			// empty, so the spliced "in" lists are never blank.
			if (familyIds.Length == 0 || categoryIds.Length == 0)
				return new ProductToExportDTO[0];

			// Invariant culture keeps the ids as plain digits joined by commas, for example {3,
			// 12} becomes "3,12", since these strings are inserted into the query text rather than
			// bound as parameters.
			var families = string.Join(",", familyIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
			var categories = string.Join(",", categoryIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());

			// Excel and CSV exports use different named queries; any format other than Excel falls
			// to the CSV query.
			var query = format == ProductExportFormat.Excel ? queryProvider.GetNamedQuery("FindProductsForPurchaseToExcelExport") : queryProvider.GetNamedQuery("FindProductsForPurchaseToCsvExport");
			// Picks the constructor with the most parameters (for a type with 0- and 9-argument
			// constructors, the 9-argument one); AliasToBeanConstructor passes each row's columns
			// to it by position, so the named query's column order must match that constructor's
			// parameter order.
			var constructor = typeof(ProductToExportDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			// The family and category id lists are handed to RewriteQuery's lambda together with
			// the query text, while the warehouse id is bound as a normal parameter.
			var products =
				query
				.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(families, categories))
				.SetParameter("warehouseId", warehouseId)
				.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
				.List<ProductToExportDTO>();

			// One stock call covers all exported product ids for the warehouse; the rows returned
			// carry product id, color, size and stock.
			var stocks = stockService.GetCurrentStock(warehouseId, products.Select(p => p.Id).ToArray());

			// Each row takes the stock of the first stock entry whose product, color and size ids
			// all equal its own; this scans the full stock list for every product.
			foreach (var dto in products)
				dto.CurrentStock = stocks.Where(s => dto.Id == s.ProductId && dto.ColorId == s.Color.Id && dto.SizeId == s.Size.Id).SelectFirstOrDefault(x => x.Stock);

			return products.ToArray();
		}

		public ProductDetailsForStockControlSearchDTO[] SearchDetailsForStockControl(string text, bool ignoreRecipeAuto)
		{
			// Same most-parameters constructor choice as the export; the query takes the raw text
			// and the recipe flag as parameters, with no fragment rewriting.
			var constructor = typeof(ProductDetailsForStockControlSearchDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in queryProvider
						.GetNamedQuery("SearchProductsDetailsForStock")
						.SetParameter("text", text)
						.SetParameter("ignoreRecipeAuto", ignoreRecipeAuto)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductDetailsForStockControlSearchDTO>()
					select dto).ToArray();
		}

		public ProductForStockControlSearchDTO[] SearchForStockControl(string text, bool ignoreRecipeAuto)
		{
			// Goes into the first slot of the SearchProductsForStock template: keeps only products
			// whose name, PLU, barcode, live family, live category, color or size name matches
			// :filter, with union removing duplicate ids.
			const string GENERIC_TEXT_FILTER = @" and p.Id in (
	select p.Id from Product p where p.Name like :filter or p.PriceLookUpCode like :filter
	union select ProductId from ProductBarcode where Value like :filter
	union select p.Id from Product p where p.FamilyId in (select Id from Family where Name like :filter and DeletionDate is null)
	union select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id where c.[Name] like :filter and c.DeletionDate is null
	union select distinct ProductId from ProductColor pc inner join Color c on c.Id = pc.ColorId where c.[Name] like :filter
	union select distinct ProductId from ProductSize ps inner join Size s on s.Id = ps.SizeId where s.[Name] like :filter
)";
			// Goes into the second slot and applies the same :filter to the summarised columns of
			// the outer result, including size and color names.
			const string TEXT_FILTER = @"where x.Name like :filter or x.Family like :filter or 
						  x.BarcodeSummary like :filter or 
                          x.PLU like :filter or 
                          x.CategorySummary like :filter or 
						  x.SizeName like :filter or
                          x.ColorName like :filter";

			// When text is null or empty both fragments are empty strings, so neither the filter
			// clauses nor the :filter parameter appear in the final query.
			var query = queryProvider
				.GetNamedQuery("SearchProductsForStock")
				.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(string.IsNullOrEmpty(text) ? "" : GENERIC_TEXT_FILTER, string.IsNullOrEmpty(text) ? "" : TEXT_FILTER))
				.SetParameter("ignoreRecipeAuto", ignoreRecipeAuto);

			// The parameter is set only when the fragments that mention :filter were inserted;
			// NHibernate rejects a named parameter that the query text does not contain.
			if (!string.IsNullOrEmpty(text))
				query = query.SetParameter("filter", "%{0}%".F(text));

			var constructor = typeof(ProductForStockControlSearchDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in query.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<ProductForStockControlSearchDTO>()
					select dto).ToArray();
		}

		/// <summary>
		/// Inventory count rows for one product in one warehouse; the two finders below differ only
		/// in the named query and the key parameter.
		/// </summary>
		public ProductForInventoryCountDTO[] FindForInventoryCountById(int warehouseId, int productId)
		{
			var constructor = typeof(ProductForInventoryCountDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in queryProvider
						.GetNamedQuery("FindProductsForInventoryCountById")
						.SetParameter("warehouseId", warehouseId)
						.SetParameter("productId", productId)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductForInventoryCountDTO>()
					select dto).ToArray();
		}

		public ProductForInventoryCountDTO[] FindForInventoryCountByCategoryId(int warehouseId, int categoryId)
		{
			var constructor = typeof(ProductForInventoryCountDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			return (from dto in queryProvider
						.GetNamedQuery("FindProductsForInventoryCountByCategoryId")
						.SetParameter("warehouseId", warehouseId)
						.SetParameter("categoryId", categoryId)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductForInventoryCountDTO>()
					select dto).ToArray();
		}

		public ProductForInventoryCountDTO[] FindForInventoryCountByBarcode(int warehouseId, string barcode)
		{
			var constructor = typeof(ProductForInventoryCountDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in queryProvider
						.GetNamedQuery("FindProductsForInventoryCountByBarcode")
						.SetParameter("warehouseId", warehouseId)
						.SetParameter("barcode", barcode)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductForInventoryCountDTO>()
					select dto).ToArray();
		}

		/// <summary>
		/// Purchase search with an optional text filter and an optional supplier restriction, each
		/// inserted as its own fragment and each bound only when present.
		/// </summary>
		public ProductDetailsForPurchaseSearchDTO[] SearchDetailsForPurchase(string text, Maybe<int> supplierId)
		{
			var query = queryProvider.GetNamedQuery("SearchProductDetailsForPurchase");
			const string TEXT_FILTER = @" and p.Id in (
	select p.Id from Product p where p.Name like :filter or p.PriceLookUpCode like :filter
	union select ProductId from ProductBarcode where Value like :filter
	union select p.Id from Product p where p.FamilyId in (select Id from Family where Name like :filter and DeletionDate is null)
	union select rs.ProductId from RegularSupplier rs inner join SupplierReference sr on rs.Id = sr.RegularSupplierId where sr.Reference like :filter
	union select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id where c.[Name] like :filter and c.DeletionDate is null
)";

			// With a supplier id the fragment limits products to those linked to that supplier
			// through RegularSupplier; without one it is an empty string and the :supplierId
			// parameter never appears.
			var supplierFilter = supplierId.Convert(sId => " and p.Id in(\r\n\tselect rs.ProductId\r\n\tfrom RegularSupplier rs\r\n\twhere rs.SupplierId = :supplierId\r\n)").GetValueOr(string.Empty);
			query = query.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(string.IsNullOrEmpty(text) ? "" : TEXT_FILTER, supplierFilter));


			if (!string.IsNullOrEmpty(text))
				query = query.SetParameter("filter", @"%{0}%".F(text));

			// Runs only when supplierId has a value, so the -1 fallback inside is never reached in
			// practice; it only satisfies GetValueOr's signature.
			supplierId.Apply(sId =>
			{
				query = query.SetParameter("supplierId", supplierId.GetValueOr(-1));
			});


			// Unlike most finders here this uses AliasToBean, which fills the DTO by property
			// names matching the column aliases rather than by constructor position.
			return (from dto in query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductDetailsForPurchaseSearchDTO))).List<ProductDetailsForPurchaseSearchDTO>()
					select dto).ToArray();
		}

		public ProductInListDTO[] FindParentFromStockProduct(int stockProductId, bool includePrices)
		{
			const string QUERY = @"
select Id
from Product
where DeletionDate is null
and StockProductId = :stockProductId
";
			// Plain SQL lookup of the live products that point to this stock product; the cast to
			// IQuery gives access to the generic List<int>.
			var productIds = ((IQuery) UnitOfWork.CurrentSession.CreateSQLQuery(QUERY))
				.SetParameter("stockProductId", stockProductId)
				.List<int>()
				.ToArray();

			// Returns an empty array without a second query when no parent exists; otherwise the
			// parents are loaded through FindAll as type "P".
			return productIds.Length == 0
				? new ProductInListDTO[] { }
				: FindAll(new FindAllParams() { Discriminator = "P", IncludePrices = includePrices, Ids = productIds });
		}

		/// <summary>
		/// Builds a map from sale format id to the price rows of every live price list for that
		/// sale format.
		/// </summary>
		private IDictionary<int, List<ProductPriceDTO>> GetAllPrices()
		{
			// The factory supplies a new empty list for a sale format id, so the loop below can
			// add to any id it reads.
			var result = new AutoDictionary<int, List<ProductPriceDTO>>(saleFormatId => new List<ProductPriceDTO>());

			using (DbCommand cmd = UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				// The cross join pairs every live price list with every live sale format and the
				// left join adds prices where stored, so a list with no price row still appears
				// with null Main, Addin and MenuItem prices; ordering by pl.Id keeps each sale
				// format's list in price list order.
				const string QUERY = @"
select pl.Id, pl.Name, pl.TicketType, sf.Id, sfp.Main, sfp.Addin, sfp.MenuItem
from 
	(PriceList pl cross join SaleFormat sf)
	left join SaleFormatPrice sfp on pl.Id = sfp.PriceListId and sfp.SaleFormatId = sf.Id
where pl.DeletionDate is null and sf.DeletionDate is null
order by pl.Id				
";
				cmd.CommandText = QUERY;
				// Commands created straight from the session connection must join the session's
				// transaction; SqlClient refuses to run a command without it while the connection
				// has an open local transaction.
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);

				// Column 3 is the sale format id and picks the list; for example two price lists
				// and sale formats 5 and 8 yield two rows under key 5 and two under key 8.
				using (DbDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result[reader.GetInt32(3)].Add(new ProductPriceDTO
						{
							PriceListId = reader.GetInt32(0),
							PriceListName = reader.GetString(1),
							PriceListTicketType = (TicketType)reader.GetInt32(2),
							MainPrice = reader.GetNullableDecimal(4),
							AddinPrice = reader.GetNullableDecimal(5),
							MenuItemPrice = reader.GetNullableDecimal(6),
						});
			}

			return result;
		}

		/// <summary>
		/// Returns the product's allergen names as one comma-separated string, or an empty string
		/// when it has none.
		/// </summary>
		private string GetAllergenSummaryFor(int productId)
		{
			using (DbCommand cmd = UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				// productId is an int, so inserting it into the text can only add digits.
				cmd.CommandText =
					@"select a.[Name] from Allergen a
inner join ProductAllergen pa on pa.AllergenId = a.Id
where pa.ProductId = {0}".F(productId);
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);

				using (DbDataReader reader = cmd.ExecuteReader())
				{
					var result = new List<string>();

					while (reader.Read())
						result.Add(reader.GetString(0));

					// Names come in reader order, for example two allergens A and B give "A, B".
					return string.Join(", ", result);
				}
			}
		}

		/// <summary>
		/// Same shape as GetAllPrices, but limited to the price lists that share at least one POS
		/// group with the user.
		/// </summary>
		private IDictionary<int, List<ProductPriceDTO>> GetPricesByUser(int userId)
		{
			var result = new AutoDictionary<int, List<ProductPriceDTO>>(saleFormatId => new List<ProductPriceDTO>());

			using (DbCommand cmd = UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				// The first two CTEs expand "valid for all POS groups" into every POS group and
				// otherwise use the explicit link tables, for users and price lists;
				// PriceListByUser keeps the distinct user and price list pairs that meet in a
				// group, and the final select joins on it for this user only.
				cmd.CommandText = @"
				with UserVisiblePosGroups(UserId, PosGroupId) as( select u.Id, pg.Id as PosGroupId from [User] u, PosGroup pg 
				where u.ValidForAllPosGroups = 1
				union
				select u.Id, upg.PosGroupId from [User] u 
				inner join UserPosGroups upg on u.Id = upg.UserId 
				where u.ValidForAllPosGroups = 0 ),

				PriceListVisiblePosGroups(PriceListId, PosGroupId) as (
				select p.Id, pg.Id as PosGroupId from PriceList p, PosGroup pg
				where p.ValidForAllPosGroups = 1
				union
				select p.Id, plpg.PosGroupId from PriceList p
				inner join PriceListPosGroups plpg on p.Id = plpg.PriceListId
				where p.ValidForAllPosGroups = 0
				),

				PriceListByUser(UserId, PriceListId) as
				(select distinct uvpg.UserId, plvpg.PriceListId from UserVisiblePosGroups uvpg inner join PriceListVisiblePosGroups plvpg on uvpg.PosGroupId = plvpg.PosGroupId)

				select pl.Id, pl.Name, pl.TicketType, sf.Id, sfp.Main, sfp.Addin, sfp.MenuItem
				from 
					(PriceList pl cross join SaleFormat sf)
					left join SaleFormatPrice sfp on pl.Id = sfp.PriceListId and sfp.SaleFormatId = sf.Id
					inner join PriceListByUser plby ON plby.PriceListId = pl.Id
				where pl.DeletionDate is null and sf.DeletionDate is null and plby.UserId = {0}
				order by pl.Id
".F(userId);
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);

				using (DbDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result[reader.GetInt32(3)].Add(new ProductPriceDTO
						{
							PriceListId = reader.GetInt32(0),
							PriceListName = reader.GetString(1),
							PriceListTicketType = (TicketType)reader.GetInt32(2),
							MainPrice = reader.GetNullableDecimal(4),
							AddinPrice = reader.GetNullableDecimal(5),
							MenuItemPrice = reader.GetNullableDecimal(6),
						});
			}

			return result;
		}

		/// <summary>
		/// Core list query behind most public finders: builds one SQL statement from the params,
		/// reads each row into a ProductInListDTO through its positional constructor and, when
		/// IncludePrices is set, attaches the base sale format's price lists.
		/// </summary>
		private ProductInListDTO[] FindAll(FindAllParams @params)
		{
			// A null params object falls back to the defaults: no type, id, origin or text filter
			// and prices included.
			@params = @params ?? new FindAllParams();
			// Null Ids becomes "" which the SQL reads as no id filter; an empty array becomes
			// "-1"; otherwise the ids are comma-joined, for example {4, 9} becomes "4,9", and
			// split by stringToInts inside the query.
			var ids = @params.Ids != null ? (@params.Ids.Any() ? string.Join(",", @params.Ids.Select(x => x.ToString()).ToArray()) : "-1") : "";
			// Origins follow the same rule as Ids, with each origin written as its integer value.
			var origins = @params.Origins != null ? (@params.Origins.Any() ? string.Join(",", @params.Origins.Select(x => ((int)x).ToString()).ToArray()) : "-1") : "";

			var products = new List<ProductInListDTO>();

			// Matches the text as an exact product id, or as a substring of name, PLU, any
			// barcode, a live family name or a live category name; union all may repeat ids, but
			// the surrounding "in" makes each product appear once.
			const string TEXT_FILTER = @" 
		 and p.Id in (
			select Id
			from Product p	
			where cast(p.Id as nvarchar) = @filter or p.Name like '%' + @filter + '%' or p.PriceLookUpCode like '%' + @filter + '%'

			union all (select ProductId from ProductBarcode where Value like '%' + @filter + '%')

			union all select Id
			from Product p
			where p.FamilyId in (select Id from Family where Name like '%' + @filter + '%' and DeletionDate is null)

			union all (select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + @filter + '%' and c.DeletionDate is null)
		)";

			// Cast to SqlCommand because AddWithValue below belongs to SqlParameterCollection, not
			// the generic DbParameterCollection.
			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				// The first placeholder sits right after select so a top clause limits the rows;
				// isnull turns missing family, preparation type and preparation order into 0 or ''
				// so the non-nullable reads below succeed, and the two saleable flags are cast to
				// smallint to match GetInt16.
				cmd.CommandText =
			   @"
							select
								{0}
								p.Id as Id,
								sf.Id as BaseSaleFormatId,
								p.Name as Name,
								isnull(f.Id, 0) as FamilyId,
								f.Name as Family,
								cast(sf.SaleableAsMain as smallint) as SaleableAsMain,
								cast(sf.SaleableAsAddin as smallint) as SaleableAsAddin,
								v.Name as Vat,
								p.BarcodeSummary as BarcodeSummary,
								p.CategorySummary CategorySummary,
								isnull(pt.Id, 0) as PreparationTypeId,
								isnull(pt.Name, '') as PreparationTypeName,
								isnull(po.Id, 0) as PreparationOrderId,
								isnull(po.Name, '') as PreparationOrderName,
								p.PriceLookUpCode as PLU,
								p.Origin as Origin,
								isnull(pv.Name, '') as PurchaseVat,
								isnull(p.LabelLines, '') as LabelLines,
								pds.ImageId as ImageId,
								p.CostPriceMode as CostPriceMode,
								p.StockControlMode,
								sf.PreparationTimeInMinutes
							from 
								Product p
								inner join SaleFormat sf on p.Id = sf.ProductId and sf.IsBase = 1
								left outer join Family f on f.Id = p.FamilyId and f.DeletionDate is null
								left outer join Vat v on v.Id = p.VatId
								left outer join Vat pv on pv.Id = p.PurchaseVatId
								left outer join PreparationType pt on pt.Id = p.PreparationTypeId
								left outer join PreparationOrder po on po.Id = p.PreparationOrderId
								left outer join ProductDataSheet pds on pds.ProductId = p.Id
							where
								(p.Type = @type or @type is null) and
								p.DeletionDate is null and 
								(@productIds = '' or p.Id in (select Value from stringToInts(@productIds))) and
								(@origins = '' or p.Origin in (select Value from stringToInts(@origins)))
								{1}
							order by 
								p.Id
							OPTION (QUERYTRACEON 4138)"
							.F(
							(@params.MaxProducts.HasValue ? "top {0}".F(@params.MaxProducts.Value) : ""),
							string.IsNullOrEmpty(@params.TextFilter) ? "" : TEXT_FILTER);

				// A null Discriminator is sent as DBNull so "@type is null" holds and no type
				// filter applies.
				cmd.Parameters.AddWithValue("@type", @params.Discriminator ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("@productIds", ids);
				cmd.Parameters.AddWithValue("@origins", origins);

				// Added only when TEXT_FILTER was inserted, since that fragment is the only part
				// of the text that uses @filter.
				if (!string.IsNullOrEmpty(@params.TextFilter))
				{
					cmd.Parameters.AddWithValue("@filter", (object)@params.TextFilter);
				}

				// Columns are read by index in the order of the select list; adding, removing or
				// reordering a selected column must be matched both here and in the
				// ProductInListDTO constructor's arguments.
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						products.Add(new ProductInListDTO(
							reader.GetInt32(0),
							reader.GetInt32(1),
							reader.GetNullableString(2),
							reader.GetInt32(3),
							reader.GetNullableString(4),
							reader.GetInt16(5),
							reader.GetInt16(6),
							reader.GetNullableString(7),
							reader.GetNullableString(8),
							reader.GetNullableString(9),
							reader.GetInt32(10),
							reader.GetNullableString(11),
							reader.GetInt32(12),
							reader.GetNullableString(13),
							reader.GetNullableString(14),
							(ProductOrigin)reader.GetInt32(15),
							reader.GetNullableString(16),
							reader.GetNullableString(17),
							reader.GetNullableGuid(18),
							(CostPriceMode)reader.GetInt32(19),
							(StockControlMode)reader.GetInt32(20),
							reader.GetNullableInt32(21)
							)
						);
			}

			// One GetAllPrices call serves every product, looked up by the base sale format id
			// read in column 1.
			if (@params.IncludePrices)
			{
				var prices = GetAllPrices();

				foreach (var p in products)
					p.Prices = prices[p.BaseSaleFormatId].ToArray();
			}

			return products.ToArray();
		}

		/// <summary>
		/// Filter and option settings for FindAll; a null property means that filter is left out.
		/// </summary>
		private class FindAllParams
		{
			/// <summary>
			/// Prices default to included and TextFilter to empty, so a plain new FindAllParams()
			/// lists every live product and menu with prices.
			/// </summary>
			public FindAllParams()
			{
				Discriminator = null;
				MaxProducts = null;
				IncludePrices = true;
				Ids = null;
				Origins = null;
				TextFilter = String.Empty;
			}

			public string Discriminator { get; set; }
			public int? MaxProducts { get; set; }
			public bool IncludePrices { get; set; }
			public int[] Ids { get; set; }
			public ProductOrigin[] Origins { get; set; }
			public string TextFilter { get; set; }
		}

		/// <summary>
		/// SingleOrDefault returns null when no row matches and throws if the named query returns
		/// more than one row for the id.
		/// </summary>
		public ProductDetailsForTraceabilityDTO FindDetailsForLotsById(int id)
		{
			return (from dto in queryProvider
							 .GetNamedQuery("FindProductsDetailsForTraceabilityById")
							 .SetParameter("id", id)
							 .SetResultTransformer(new ProductForTraceabilityTransformer())
							 .List<ProductDetailsForTraceabilityDTO>()
					select dto).SingleOrDefault();
		}


		public UpdatedProductPriceDTO[] FindUpdatedProductPricesFrom(DateTime from, int priceListId)
		{
			return queryProvider.GetNamedQuery("FindUpdatedProductPrices")
				.SetParameter("from", from)
				.SetParameter("priceListId", priceListId)
				.SetResultTransformer(Transformers.AliasToBean(typeof(UpdatedProductPriceDTO)))
				.List<UpdatedProductPriceDTO>().ToArray();
		}

		/// <summary>
		/// Sale formats whose own name, product's live family or product's live category contains
		/// the text; the subquery's union all can repeat ids, but the "in" keeps each sale format
		/// once.
		/// </summary>
		public SaleFormatInGroupDTO[] FindSaleFormatsInGroupByText(string text)
		{
			var constructor = typeof(SaleFormatInGroupDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from p in UnitOfWork.CurrentSession.CreateSQLQuery(
@"
select 
	sf.Id as id,
	sf.Name as name,
	coalesce(f.Name, '') as familyName,
	p.CategorySummary as categorySummary
from 
	Product p
	inner join SaleFormat sf on sf.ProductId = p.Id
	left outer join Family f on p.FamilyId = f.Id and f.DeletionDate is null
where 
	sf.DeletionDate is null and 
	sf.Id in (
		select Id from SaleFormat sf where sf.Name like '%' + :filter + '%'
		union all
		select sf.Id from SaleFormat sf inner join Product p on sf.ProductId = p.Id where p.FamilyId in (select Id from Family where Name like '%' + :filter + '%' and DeletionDate is null)
		union all	
		select sf.Id from SaleFormat sf inner join ProductCategory pc on sf.ProductId = pc.ProductId
		inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + :filter + '%' and c.DeletionDate is null
	)
order by p.Id
")
				.SetParameter("filter", text)
				.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
				.List<SaleFormatInGroupDTO>()
					select p).ToArray();
		}

		/// <summary>
		/// Same transformer as the lookup by id; the filter value is built from the text before
		/// binding.
		/// </summary>
		public ProductDetailsForTraceabilityDTO[] FindDetailsForLotsByText(string filter)
		{
			return (from dto in queryProvider
							 .GetNamedQuery("FindProductsDetailsForTraceabilityByText")
							 .SetParameter("filter", "%{0}%".F(filter))
							 .SetResultTransformer(new ProductForTraceabilityTransformer())
							 .List<ProductDetailsForTraceabilityDTO>()
					select dto).ToArray();
		}

		/// <summary>
		/// Product detail sheet for one product as seen by one user: base list data, stock in every
		/// warehouse the user can reach, the user's price lists and the allergen summary.
		/// </summary>
		public ProductForDataSheetDTO GetDataSheet(int productId, int userId)
		{
			// Single throws when the id matches no live product of type "P"; prices are not
			// requested because the user-specific prices are loaded below.
			var product = FindProductsByIds(new[] { productId }, false).Single();

			// Warehouses count as visible when they share a POS group with the user, with the same
			// "valid for all POS groups" expansion as GetPricesByUser; stockService is called once
			// per visible warehouse and all returned rows are flattened into one array.
			var currentStockByWarehouse = (
					from wId in UnitOfWork.CurrentSession.CreateSQLQuery(@"
						with UserVisiblePosGroups(UserId, PosGroupId) as( select u.Id, pg.Id as PosGroupId from [User] u, PosGroup pg 
						where u.ValidForAllPosGroups = 1
						union
						select u.Id, upg.PosGroupId from [User] u 
						inner join UserPosGroups upg on u.Id = upg.UserId 
						where u.ValidForAllPosGroups = 0 ),
						WarehouseVisiblePosGroups(WarehouseId, PosGroupId)as
						(
						select w.Id, pg.Id as PosGroupId from Warehouse w, PosGroup pg
						where w.ValidForAllPosGroups = 1
						union
						select w.Id, wpg.PosGroupId from Warehouse w
						inner join WarehousePosGroups wpg on w.Id = wpg.WarehouseId
						where w.ValidForAllPosGroups = 0 )
						select distinct WarehouseId from UserVisiblePosGroups uvpg INNER JOIN WarehouseVisiblePosGroups wvpg ON uvpg.PosGroupId = wvpg.PosGroupId
						WHERE uvpg.UserId = :userId").SetParameter("userId", userId).List<int>()
											from currentStock in stockService.GetCurrentStock(wId, product.Id.AsArray())
											select currentStock
				).ToArray();

			// Only the price lists of the product's base sale format are taken from the user's
			// price map.
			return new ProductForDataSheetDTO
			{
				Name = product.Name,
				Id = product.Id,
				Family = product.Family,
				BarcodeSummary = product.BarcodeSummary,
				PLU = product.PLU,
				CategorySummary = product.CategorySummary,
				CurrentStock = currentStockByWarehouse,
				CurrentPrices = GetPricesByUser(userId)[product.BaseSaleFormatId].ToArray(),
				AllergenSummary = GetAllergenSummaryFor(product.Id)
			};
		}

		/// <summary>
		/// Products whose base, non-deleted sale format owns an addin role that lists any sale
		/// format of the given product as an addin.
		/// </summary>
		public RelatedAddinDTO[] FindRelatedAddins(int productId)
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery(
$@"
				select rsf.ProductId as Id, 
				rsf.Name as AddinName, 
				ar.Name as AddinRoleName 
				from AddinRoleAddin ara 
				inner join saleFormat sf on ara.AddinId = sf.Id 
				inner join AddinRole ar on ar.Id = ara.AddinRoleId 
				inner join saleFormat rsf on rsf.Id = ar.SaleFormatId 
				where sf.ProductId = :productId and rsf.IsBase = 1 AND rsf.DeletionDate IS NULL")
				.SetParameter("productId", productId)
				.SetResultTransformer(Transformers.AliasToBean(typeof(RelatedAddinDTO)))
				.List<RelatedAddinDTO>().ToArray();
		}

		/// <summary>
		/// Menus that have a menu group whose items category contains the given product; the
		/// product's own deletion date is not checked, only the menu's.
		/// </summary>
		public RelatedMenuDTO[] FindRelatedMenus(int productId)
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery(
						@"
			SELECT menu.Id AS Id, 
			menu.Name AS MenuName, 
			mg.Name AS MenuGroupName
			FROM Product menu
			INNER JOIN MenuGroup mg on menu.Id = mg.ProductId
			INNER JOIN ProductCategory pc on mg.ItemsCategoryId = pc.CategoryId
			INNER JOIN Product P ON p.Id = pc.ProductId
			WHERE p.Id = :productId AND menu.DeletionDate IS NULL")
						.SetParameter("productId", productId)
						.SetResultTransformer(Transformers.AliasToBean(typeof(RelatedMenuDTO)))
						.List<RelatedMenuDTO>().ToArray();
		}

		/// <summary>
		/// Ids go through Partition(500) and each group runs the named query separately, with
		/// SelectMany joining the groups' rows in order.
		/// </summary>
		public ProductDetailsForStockControlDTO[] FindDetailsForStockControl(int warehouseId, int[] productIds, bool excludeRecipeAuto = false)
		{
			var constructor = typeof(ProductDetailsForStockControlDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return productIds
				.Partition(500)
				.SelectMany(ids =>
							queryProvider.GetNamedQuery("FindProductsDetailsForStockControl")
								.SetParameter("warehouseId", warehouseId)
								.SetParameterList("productIds", ids)
								.SetParameter("excludeRecipeAuto", excludeRecipeAuto)
								.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
								.List<ProductDetailsForStockControlDTO>()
							)
				.ToArray();
		}

		/// <summary>
		/// Reuses the SearchProductsForStock template with a category clause in the first slot and
		/// nothing in the second, so the template's text filter part stays empty and only
		/// :categoryId is bound.
		/// </summary>
		public ProductForStockControlSearchDTO[] SearchForStockControlByCategoryId(int categoryId, bool ignoreRecipeAuto = false)
		{
			const string TEXT_FILTER = @"and p.Id in (select pc.ProductId from ProductCategory pc where pc.CategoryId = :categoryId)";

			var query = queryProvider
				.GetNamedQuery("SearchProductsForStock")
				.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(TEXT_FILTER, ""))
				.SetParameter("ignoreRecipeAuto", ignoreRecipeAuto)
				.SetParameter("categoryId", categoryId);

			var constructor = typeof(ProductForStockControlSearchDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			return (from dto in query.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<ProductForStockControlSearchDTO>()
					select dto).ToArray();
		}

		/// <summary>
		/// HQL over the mapped Recipe items: live products with an Origin of 2 or 3 whose recipe
		/// has an item for the ingredient; the where condition on the joined ingredient drops
		/// products without a matching item.
		/// </summary>
		public NamedEntity[] FindParentsByIngredient(int ingredientId)
		{
			return (from dto in UnitOfWork.CurrentSession
						.CreateQuery(@"
				select p.Id, p.Name
				from Product p
				left join p.Recipe.items ingredient
				where p.DeletionDate is null and p.Origin in (2, 3) and ingredient.Product.Id = :ingredientId")
						.SetParameter("ingredientId", ingredientId)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(typeof(NamedEntity).GetConstructor(new[] { typeof(int), typeof(string) })))
						.List<NamedEntity>()
					select dto)
				.ToArray();
		}

		/// <summary>
		/// Products that own an addin role listing the given product's base sale format as an
		/// addin, loaded as list rows.
		/// </summary>
		public ProductInListDTO[] FindOwnersByAddinProduct(int productId, bool includePrices)
		{
			// The "=" subquery expects at most one live base sale format for the product; if there
			// is none, the comparison with null matches nothing and no owners come back.
			const string QUERY = @"
select 
	distinct s.ProductId 
from 
	SaleFormat s 
		inner join AddinRole ar on ar.SaleFormatId = s.Id
		inner join AddinRoleAddin ara on ara.AddinRoleId = ar.Id
where 
	ara.AddinId = (select Id from SaleFormat where ProductId = :productId and IsBase = 1 and DeletionDate is null) 
	and s.DeletionDate is null";

			var ownerIds = ((IQuery)UnitOfWork.CurrentSession.CreateSQLQuery(QUERY))
				.SetParameter("productId", productId)
				.List<int>()
				.ToArray();

			// An empty owner list returns an empty array instead of calling FindAll.
			return !ownerIds.Any() ?
				new ProductInListDTO[] { } :
				FindAll(new FindAllParams { Discriminator = "P", IncludePrices = includePrices, Ids = ownerIds });
		}

		/// <summary>
		/// The left join yields one row per category and tag, with '' when a category has no tags;
		/// CategoryInProductTransformer folds those rows into one DTO per category.
		/// </summary>
		public CategoryInProductDTO[] FindCategories()
		{
			return (from dto in UnitOfWork.CurrentSession
						.CreateSQLQuery(@"
				select c.Id, c.Name, coalesce(ct.Tag, '') Tag
				from Category c
				left join CategoryTags ct on c.Id = ct.CategoryId
				where c.DeletionDate is null				
			")
						.SetResultTransformer(new CategoryInProductTransformer())
						.List<CategoryInProductDTO>()
					select dto).ToArray();
		}


		/// <summary>
		/// Purchase search with up to three fragments: a product-level text filter, a supplier
		/// restriction, and a filter over the summarised result columns.
		/// </summary>
		public ProductForPurchaseSearchDTO[] SearchForPurchase(string text, Maybe<int> supplierId, bool filterBySupplier)
		{
			// Asking to filter by supplier requires a supplier id; when filterBySupplier is false
			// the supplier id is ignored.
			Check.Require((filterBySupplier && supplierId.HasValue) || !filterBySupplier, "Si se van a filtrar sólo productos para ese proveedor debemos indicarlo");

			var query = queryProvider.GetNamedQuery("SearchProductForPurchase");
			const string GENERIC_TEXT_FILTER = @" and p.Id in (
	select p.Id from Product p where p.Name like :filter or p.PriceLookUpCode like :filter
	union select ProductId from ProductBarcode where Value like :filter
	union select p.Id from Product p where p.FamilyId in (select Id from Family where Name like :filter and DeletionDate is null)
	union select rs.ProductId from RegularSupplier rs inner join SupplierReference sr on rs.Id = sr.RegularSupplierId where sr.Reference like :filter
	union select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id where c.[Name] like :filter and c.DeletionDate is null
	union select distinct ProductId from ProductColor pc inner join Color c on c.Id = pc.ColorId where c.[Name] like :filter
	union select distinct ProductId from ProductSize ps inner join Size s on s.Id = ps.SizeId where s.[Name] like :filter
)";
			const string TEXT_FILTER = @"where x.Name like :filter or x.Family like :filter or 
						  x.BarcodeSummary like :filter or 
                          x.PLU like :filter or 
                          x.CategorySummary like :filter or 
						  x.ProviderReferenceSummary like :filter or
						  x.SizeName like :filter or
                          x.ColorName like :filter";

			const string SUPPLIER_FILTER = @" and p.Id in(
	select rs.ProductId
	from RegularSupplier rs
	where rs.SupplierId = :supplierId
)";

			// The supplier fragment is inserted only when both the flag and an id are present, and
			// both text fragments only for non-empty text; each parameter below is bound under the
			// same condition as its fragment.
			query = query.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(string.IsNullOrEmpty(text) ? "" : GENERIC_TEXT_FILTER, (supplierId.HasValue && filterBySupplier) ? SUPPLIER_FILTER : "", string.IsNullOrEmpty(text) ? "" : TEXT_FILTER));

			if (!string.IsNullOrEmpty(text))
				query = query.SetParameter("filter", "%{0}%".F(text));
			if (filterBySupplier && supplierId.HasValue)
				query = query.SetParameter("supplierId", supplierId.GetValueOr(-1));

			var constructor = typeof(ProductForPurchaseSearchDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in query.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<ProductForPurchaseSearchDTO>()
					select dto).ToArray();
		}

		public ProductForPurchaseDTO[] FindForPurchaseByCategoryId(int categoryId)
		{
			var constructor = typeof(ProductForPurchaseDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in queryProvider
						.GetNamedQuery("FindProductsForPurchaseByCategoryId")
						.SetParameter("categoryId", categoryId)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductForPurchaseDTO>()
					select dto).ToArray();
		}

		public ProductForPurchaseDTO[] FindForPurchaseBySupplierId(int supplierId)
		{
			var constructor = typeof(ProductForPurchaseDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return (from dto in queryProvider
						.GetNamedQuery("FindProductsForPurchaseBySupplierId")
						.SetParameter("supplierId", supplierId)
						.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
						.List<ProductForPurchaseDTO>()
					select dto).ToArray();
		}

		public ProductDetailsForPurchaseDTO FindDetailsForPurchase(int productId)
		{
			// Rejects id 0; the check message states that this id would return every product.
			Check.Require(productId != 0, "No se puede buscar ningún producto con Id = 0 porque nos devolvería todos");

			// Delegates to the array overload and throws if more than one row comes back for the
			// id.
			return (from dto in FindDetailsForPurchase(productId.AsArray())
					select dto).SingleOrDefault();
		}

		/// <summary>
		/// Ids go through Partition(500), one named query per group; an empty array makes no groups
		/// and returns an empty array without querying.
		/// </summary>
		public ProductDetailsForPurchaseDTO[] FindDetailsForPurchase(int[] productIds)
		{
			var constructor = typeof(ProductDetailsForPurchaseDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return productIds
				.Partition(500)
				.SelectMany(ids =>
							queryProvider.GetNamedQuery("FindDetailsForPurchase")
								.SetParameterList("productIds", ids)
								.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
								.List<ProductDetailsForPurchaseDTO>()
							)
				.ToArray();
		}

		/// <summary>
		/// Takes the first row when the barcode matches several, whereas the lookup by id below
		/// throws on more than one.
		/// </summary>
		public ProductDetailsForProductionDTO FindDetailsForProductionByBarcode(int warehouseId, string barcode)
		{
			var constructor = typeof(ProductDetailsForProductionDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			var result = queryProvider.GetNamedQuery("FindProductsDetailsForProductionByBarcode")
									.SetParameter("warehouseId", warehouseId)
									.SetParameter("barcode", barcode)
									.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
									.List<ProductDetailsForProductionDTO>()
									.FirstOrDefault();

			return result;
		}

		public ProductDetailsForProductionDTO FindDetailsForProductionById(int warehouseId, int productId)
		{
			var constructor = typeof(ProductDetailsForProductionDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			var result = queryProvider.GetNamedQuery("FindProductsDetailsForProductionById")
									.SetParameter("warehouseId", warehouseId)
									.SetParameter("productId", productId)
									.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
									.List<ProductDetailsForProductionDTO>().SingleOrDefault();

			return result;
		}

		public ProductDetailsForProductionDTO[] SearchDetailsForStockProduction(int warehouseId, string text)
		{
			var constructor = typeof(ProductDetailsForProductionDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			var result = queryProvider.GetNamedQuery("FindProductsDetailsForStockProduction")
									.SetParameter("warehouseId", warehouseId)
									.SetParameter("text", text)
									.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
									.List<ProductDetailsForProductionDTO>();

			return result.ToArray();
		}

		public IngredientSearchResultDTO[] FindIngredientsByText(string filter)
		{
			return (from dto in queryProvider
							 .GetNamedQuery("FindIngredientsByText")
							 .SetParameter("filter", filter)
							 .SetResultTransformer(Transformers.AliasToBean<IngredientSearchResultDTO>())
							 .List<IngredientSearchResultDTO>()
					select dto).ToArray();
		}

		/// <summary>
		/// Loads the products as mapped entities so cost prices can be computed through domain
		/// methods, then builds one DTO per product with a cost price for every live warehouse.
		/// </summary>
		public IngredientForRecipeDTO[] FindIngredientsById(int[] productIds)
		{
			// Keeps only live products that use stock control and are not sold by size and color;
			// DistinctRootEntity removes duplicate roots that joined mappings could produce.
			var products = UnitOfWork.CurrentSession
					.QueryOver<Product>()
					.WhereRestrictionOn(x => x.Id).IsIn(productIds)
					.And(Restrictions.IsNull("DeletionDate"))
					.And(Restrictions.Not(Restrictions.Eq("StockControlMode", StockControlMode.No)))
					.And(Restrictions.Not(Restrictions.Eq("IsSoldBySizeAndColor", true)))
					.TransformUsing(Transformers.DistinctRootEntity)
					.List();

			// Every live warehouse is loaded once and reused for each product's per-warehouse cost
			// price list.
			var warehouses = (from dto in ((IQuery)UnitOfWork.CurrentSession.
				CreateSQLQuery("select Id, Name from Warehouse where DeletionDate is null")).List<object[]>()
							  select new
							  {
								  warehouseId = Convert.ToInt32(dto[0]),
								  warehouseName = Convert.ToString(dto[1])
							  }).ToArray();

			// Products missing from the query result, because they are deleted or filtered out
			// above, are silently absent from the output.
			return (from product in products
					select new IngredientForRecipeDTO
					{
						Id = product.Id,
						AvgCostPrice = product.AvgCostPrice,
						BarcodeSummary = product.BarcodeSummary,
						BaseUnit = product.StockUnit.Name,
						CostPrices = (from dto in warehouses
									  select new CostPriceByWarehouseDTO
									  {
										  CostPrice = product.GetCostPrice(dto.warehouseId),
										  WarehouseId = dto.warehouseId,
										  WarehouseName = dto.warehouseName,
									  }).ToArray(),
						Family = product.Family.Name,
						WeightedAvgCostPrice = product.GetWeightedAvgCostPrice(movementDAO),
						Name = product.Name,
						PLU = product.PriceLookUpCode,
					}
				).ToArray();
		}

		/// <summary>
		/// Case-insensitive exact name match over ProductBase, live rows only; the first match is
		/// returned when several share the name, null when none.
		/// </summary>
		public NamedEntity FindByName(string name)
		{
			// The projection aliases "id" and "name" are what AliasToBean uses to fill the
			// NamedEntity properties.
			return (from p in UnitOfWork.CurrentSession
				.CreateCriteria(typeof(ProductBase))
				.SetProjection(Projections.ProjectionList()
							   .Add(Projections.Property("Id"), "id")
							   .Add(Projections.Property("Name"), "name"))
				.Add(Restrictions.Eq("Name", name).IgnoreCase())
				.Add(Restrictions.IsNull("DeletionDate"))
				.SetResultTransformer(Transformers.AliasToBean(typeof(NamedEntity)))
				.List<NamedEntity>()
					select p).FirstOrDefault();
		}

		/// <summary>
		/// Exact sale format name match; the left joins keep a sale format even without product or
		/// family, and FirstOrDefault returns null when nothing matches.
		/// </summary>
		public SaleFormatInListDTO FindSaleFormatByName(string name)
		{
			return (from dto in UnitOfWork.CurrentSession
					   .CreateSQLQuery(@"
select 
	sf.Id as Id, 
	sf.Name as Name, 
	p.Id as ProductId, 
	p.Name as ProductName, 
	coalesce(f.Name, '') as FamilyName,
	p.CategorySummary CategorySummary
from SaleFormat sf left join Product p on sf.ProductId = p.Id 
left join Family f on f.Id = p.FamilyId
where 
	sf.Name = :name and sf.DeletionDate is null")
					   .SetParameter("name", name)
					   .SetResultTransformer(Transformers.AliasToBean(typeof(SaleFormatInListDTO)))
					   .List<SaleFormatInListDTO>() select dto).FirstOrDefault();
		}

		/// <summary>
		/// Text search over sale formats by own name, live family or live category, optionally
		/// leaving out menus and size-and-color products.
		/// </summary>
		public SaleFormatInListDTO[] FindSaleFormatsByText(string text, bool includeMenus = true, bool includeSizeAndColor = true)
		{
			var result = new List<SaleFormatInListDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				// With @includeMenus false only type "P" products pass; with @includeSizeAndColor
				// false the second condition becomes IsSoldBySizeAndColor = 0, for example
				// excluding a product sold by size and color.
				cmd.CommandText = @"
select 
	sf.Id as Id, 
	sf.Name as Name, 
	p.Id as ProductId, 
	p.Name as ProductName, 
	coalesce(f.Name, '') as FamilyName,
	p.CategorySummary CategorySummary
from SaleFormat sf left join Product p on sf.ProductId = p.Id left join Family f on f.Id = p.FamilyId
where 
	(@includeMenus = 1 or p.Type = 'P') and
	(@includeSizeAndColor = 1 or p.IsSoldBySizeAndColor = @includeSizeAndColor) and
	sf.DeletionDate is null and
	sf.Id in (
		select Id from SaleFormat sf where sf.Name like '%' + @filter + '%'
		union all
		select sf.Id from SaleFormat sf inner join Product p on sf.ProductId = p.Id where p.FamilyId in (select Id from Family where Name like '%' + @filter + '%' and DeletionDate is null)
		union all	
		select sf.Id from SaleFormat sf inner join ProductCategory pc on sf.ProductId = pc.ProductId
		inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + @filter + '%' and c.DeletionDate is null
	)";
				cmd.Parameters.AddWithValue("@filter", text);
				cmd.Parameters.AddWithValue("@includeMenus", includeMenus);
				cmd.Parameters.AddWithValue("@includeSizeAndColor", includeSizeAndColor);

				// Every column is read with non-nullable getters, so the left-joined product
				// columns and CategorySummary must not be null for a matched row.
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new SaleFormatInListDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							ProductId = reader.GetInt32(2),
							ProductName = reader.GetString(3),
							FamilyName = reader.GetString(4),
							CategorySummary = reader.GetString(5),
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// HQL version filtered to sale formats saleable as main or addin; ids go through
		/// Partition(500) with one query per group.
		/// </summary>
		public SaleFormatInListDTO[] FindSaleFormatsSaleableAsMainOrAddinByIds(int[] ids)
		{
			return ids.Partition(500)
				.SelectMany((saleFormatIds) =>
						(from dto in UnitOfWork.CurrentSession
					.CreateQuery(@"
				select 
					sf.Id as Id, 
					sf.Name as Name, 
					p.Id as ProductId, 
					p.Name as ProductName, 
					coalesce(f.Name, '') as FamilyName,
					p.CategorySummary as CategorySummary
				from SaleFormat sf left join sf.Product p left join p.Family f
				where 
					(sf.SaleableAsMain = 1 or sf.SaleableAsAddin = 1) and sf.DeletionDate is null and sf.Id in (:ids)")
					.SetParameterList("ids", saleFormatIds)
					.SetResultTransformer(Transformers.AliasToBean(typeof(SaleFormatInListDTO)))
					.List<SaleFormatInListDTO>()
						 select dto)).ToArray();
		}

		/// <summary>
		/// Same grouping as above but without CategorySummary, so that DTO property stays at its
		/// default.
		/// </summary>
		public SaleFormatInListDTO[] FindSaleFormatByIds(int[] saleFormatIds)
		{
			return saleFormatIds
				.Partition(500)
				.SelectMany(ids =>
							(from dto in UnitOfWork.CurrentSession
							.CreateQuery(@"
select 
	sf.Id as Id, 
	sf.Name as Name, 
	p.Id as ProductId, 
	p.Name as ProductName, 
	coalesce(f.Name, '') as FamilyName
from SaleFormat sf left join sf.Product p left join p.Family f
where 
	sf.DeletionDate is null
	and sf.Id in (:ids)")
							.SetParameterList("ids", ids)
							.SetResultTransformer(Transformers.AliasToBean(typeof(SaleFormatInListDTO)))
							.List<SaleFormatInListDTO>()
							 select dto)
				)
				.ToArray();
		}

		/// <summary>
		/// Like FindByName but on PriceLookUpCode, case-insensitive, first live match or null.
		/// </summary>
		public NamedEntity FindByPriceLookUpCode(string code)
		{
			return (from p in UnitOfWork.CurrentSession
				.CreateCriteria(typeof(ProductBase))
				.SetProjection(Projections.ProjectionList()
							   .Add(Projections.Property("Id"), "id")
							   .Add(Projections.Property("Name"), "name"))
				.Add(Restrictions.Eq("PriceLookUpCode", code).IgnoreCase())
				.Add(Restrictions.IsNull("DeletionDate"))
				.SetResultTransformer(Transformers.AliasToBean(typeof(NamedEntity)))
				.List<NamedEntity>()
					select p).FirstOrDefault();
		}

		/// <summary>
		/// Barcodes compare case-insensitively by lowering both sides; the where condition on pb
		/// turns the outer join into a match on existing barcodes only.
		/// </summary>
		public NamedEntity FindByBarcode(string barcode)
		{
			return (from p in UnitOfWork
						.CurrentSession
						.CreateSQLQuery(@"
select 
	p.Id as ""id"", 
	p.Name as ""name""
from 
	Product p left outer join ProductBarcode pb 
		on pb.ProductId = p.Id
where 
	lower(pb.""Value"") = lower(:barcode) and
	p.DeletionDate is null
")
				.SetParameter("barcode", barcode)
				.SetResultTransformer(Transformers.AliasToBean(typeof(NamedEntity)))
				.List<NamedEntity>()
					select p).FirstOrDefault();
		}

		public ProductWithBarcodeDTO[] FindByBarcodes(string[] barcodes)
		{
			// An empty input returns at once rather than binding an empty parameter list.
			if (barcodes.Length == 0)
				return new ProductWithBarcodeDTO[0];

			// Inputs are lowered in C# and the column in SQL, so each match returns the stored
			// barcode value in its original case.
			return (from p in UnitOfWork.CurrentSession
				.CreateSQLQuery(@"
select 
	p.Id as ""Id"", 
	p.Name as ""Name"",
	pb.""Value"" as ""Barcode""
from 
	Product p inner join ProductBarcode pb
		on pb.ProductId = p.Id 
where 
	lower(pb.""Value"") in (:barcodes) and
	p.DeletionDate is null
")
						.SetParameterList("barcodes", barcodes.Select(x => x.ToLower()).ToArray())
						.SetResultTransformer(Transformers.AliasToBean(typeof(ProductWithBarcodeDTO)))
						.List<ProductWithBarcodeDTO>()
					select p).ToArray();
		}

		/// <summary>
		/// Inventory counterpart of FindToExportPurchase, with the same empty-input early return
		/// and id-list handling but other named queries.
		/// </summary>
		public ProductToExportDTO[] FindForStockControlToExport(int[] familyIds, int[] categoryIds, int warehouseId, ProductExportFormat format)
		{
			if (familyIds.Length == 0 || categoryIds.Length == 0)
				return new ProductToExportDTO[0];

			var families = string.Join(",", familyIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
			var categories = string.Join(",", categoryIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());

			var query = format == ProductExportFormat.Excel ? queryProvider.GetNamedQuery("FindProductsForInventoryToExcelExport") : queryProvider.GetNamedQuery("FindProductsForInventoryToCsvExport");
			var constructor = typeof(ProductToExportDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			var products =
				query
				.RewriteQuery(UnitOfWork.CurrentSession, q => q.F(families, categories))
				.SetParameter("warehouseId", warehouseId)
				.SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
				.List<ProductToExportDTO>();

			// Stock rows are keyed by product, color and size; ToDictionary throws if the stock
			// service returns the same triple twice.
			var stocks = stockService
					.GetCurrentStock(
						warehouseId,
						(from p in products select p.Id).ToArray())
					.ToDictionary(
						x => new { ProductId = x.ProductId, ColorId = x.Color.Id, SizeId = x.Size.Id },
						x => x.Stock);



			foreach (var product in products)
			{
				// Anonymous types with the same property names, types and order compare by value,
				// so this freshly built key finds the matching dictionary entry.
				var key = new { ProductId = product.Id, ColorId = product.ColorId, SizeId = product.SizeId };

				// Products without a stock row keep whatever CurrentStock the query set.
				if (stocks.ContainsKey(key))
					product.CurrentStock = stocks[key];
			}

			return products.ToArray();
		}

		public RecentSaleDTO[] FindRecentSalesByCustomer(int customerId)
		{
			var constructor = typeof(RecentSaleDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return
				(from dto in queryProvider
					 .GetNamedQuery("RecentSalesByCustomer")
					 .SetParameter("customerId", customerId)
					 .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
					 .List<RecentSaleDTO>()
				 select dto)
				.ToArray();
		}

		/// <summary>
		/// Returns an empty array unless both filter lists have entries; otherwise rows are sorted
		/// by sale format id in memory after the named query runs.
		/// </summary>
		public ProductMarginForEditionDTO[] GetProductMarginsByPriceList(int priceListId, int[] familyIds, int[] categoryIds)
		{
			return familyIds.Any() && categoryIds.Any()
				? (from p in queryProvider.GetNamedQuery("GetProductMarginsByPriceList")
					.SetParameter("plId", priceListId)
					.SetParameterList("familyIds", familyIds)
					.SetParameterList("categoryIds", categoryIds)
					.SetResultTransformer(Transformers.AliasToBean<ProductMarginForEditionDTO>())
					.List<ProductMarginForEditionDTO>()
				   orderby p.SaleFormatId
				   select p).ToArray()
				: new ProductMarginForEditionDTO[0];
		}

		/// <summary>
		/// Products with an Origin of 0 that are not sold by size and color, matched by name, live
		/// family or live category; duplicates from union all collapse through the "in".
		/// </summary>
		public AlternativeStockProductDTO[] FindAlternativeStockProducts(string text)
		{
			var result = new List<AlternativeStockProductDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	p.Id as id,
	p.Name as name,
	coalesce(f.Name, '') as familyName,
	p.CategorySummary as categorySummary
from 
	Product p
	left outer join Family f on p.FamilyId = f.Id and f.DeletionDate is null
where 
	p.DeletionDate is null and 
	p.IsSoldBySizeAndColor = 0 and
	p.Origin = 0 and
	p.Id in (
		select Id from Product p where p.Name like '%' + @filter + '%'
		union all
		select Id from Product p where p.FamilyId in (select Id from Family where Name like '%' + @filter + '%' and DeletionDate is null)
		union all	
		select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + @filter + '%' and c.DeletionDate is null
	)
order by p.Id
";
				cmd.Parameters.AddWithValue("@filter", text);

				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new AlternativeStockProductDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							FamilyName = reader.GetString(2),
							CategorySummary = reader.GetString(3)
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// Same text search as FindSaleFormatsByText, restricted to live sale formats that are
		/// saleable as addins.
		/// </summary>
		public SaleFormatInListDTO[] FindExistingAddins(string text)
		{
			var result = new List<SaleFormatInListDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	sf.Id as Id, 
	sf.Name as Name, 
	p.Id as ProductId, 
	p.Name as ProductName, 
	coalesce(f.Name, '') as FamilyName,
	p.CategorySummary CategorySummary
from SaleFormat sf left join Product p on sf.ProductId = p.Id left join Family f on f.Id = p.FamilyId
where 
	sf.DeletionDate is null and 
	sf.SaleableAsAddin = 1 and
	sf.Id in (
		select Id from SaleFormat sf where sf.Name like '%' + @filter + '%'
		union all
		select sf.Id from SaleFormat sf inner join Product p on sf.ProductId = p.Id where p.FamilyId in (select Id from Family where Name like '%' + @filter + '%' and DeletionDate is null)
		union all	
		select sf.Id from SaleFormat sf inner join ProductCategory pc on sf.ProductId = pc.ProductId
		inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + @filter + '%' and c.DeletionDate is null
	)";
				cmd.Parameters.AddWithValue("@filter", text);

				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new SaleFormatInListDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							ProductId = reader.GetInt32(2),
							ProductName = reader.GetString(3),
							FamilyName = reader.GetString(4),
							CategorySummary = reader.GetString(5)
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// All live suppliers; the left join to InternalSupplier marks a supplier as internal when
		/// a matching row exists.
		/// </summary>
		public SupplierInProductDTO[] FindExistingSuppliers()
		{
			var result = new List<SupplierInProductDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	s.Id, 
	s.FiscalName,
	isp.SupplierId
from Supplier s
	left join InternalSupplier isp on s.Id = isp.SupplierId
where s.DeletionDate is null
";

				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new SupplierInProductDTO
						{
							Id = reader.GetInt32(0),
							FiscalName = reader.GetString(1),
							IsInternalSupplier = reader.GetNullableInt32(2) != null
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// Products matched by name, live family or live category substring, ordered by id.
		/// </summary>
		public ProductInGroupDTO[] FindInGroupByText(string text)
		{
			var result = new List<ProductInGroupDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	p.Id as id,
	p.Name as name,
	coalesce(f.Name, '') as familyName,
	p.CategorySummary as categorySummary
from 
	Product p
	left outer join Family f on p.FamilyId = f.Id and f.DeletionDate is null
where 
	p.DeletionDate is null and 
	p.Id in (
		select Id from Product p where p.Name like '%' + @filter + '%'
		union all
		select Id from Product p where p.FamilyId in (select Id from Family where Name like '%' + @filter + '%' and DeletionDate is null)
		union all	
		select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id and c.Name like '%' + @filter + '%' and c.DeletionDate is null
	)
order by p.Id
";
				cmd.Parameters.AddWithValue("@filter", text);
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new ProductInGroupDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							FamilyName = reader.GetString(2),
							CategorySummary = reader.GetString(3),
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// Exact family name match; the condition on f.Name in the where clause drops products
		/// without a live family of that name.
		/// </summary>
		public ProductInGroupDTO[] FindInGroupByFamilyName(string name)
		{
			var result = new List<ProductInGroupDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	p.Id as id,
	p.Name as name,
	coalesce(f.Name, '') as familyName,
	p.CategorySummary as categorySummary
from 
	Product p
	left outer join Family f on p.FamilyId = f.Id and f.DeletionDate is null
where 
	p.DeletionDate is null and
	f.Name = @name
order by p.Id
";
				cmd.Parameters.AddWithValue("@name", name);
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new ProductInGroupDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							FamilyName = reader.GetString(2),
							CategorySummary = reader.GetString(3),
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// Exact category name match against live categories; a product in several matching
		/// categories still appears once because of the "in".
		/// </summary>
		public ProductInGroupDTO[] FindInGroupByCategoryName(string name)
		{
			var result = new List<ProductInGroupDTO>();

			using (var cmd = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
			{
				UnitOfWork.CurrentSession.GetCurrentTransaction().Enlist(cmd);
				cmd.CommandText = @"
select 
	p.Id as id,
	p.Name as name,
	coalesce(f.Name, '') as familyName,
	p.CategorySummary as categorySummary
from 
	Product p
	left outer join Family f on p.FamilyId = f.Id and f.DeletionDate is null
where 
	p.DeletionDate is null and 
	p.Id in (
		select ProductId from ProductCategory pc inner join Category c on pc.CategoryId = c.Id and c.Name = @name and c.DeletionDate is null
	)
order by p.Id
";
				cmd.Parameters.AddWithValue("@name", name);
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						result.Add(new ProductInGroupDTO
						{
							Id = reader.GetInt32(0),
							Name = reader.GetString(1),
							FamilyName = reader.GetString(2),
							CategorySummary = reader.GetString(3),
						});
			}

			return result.ToArray();
		}

		/// <summary>
		/// Builds ProductDetailsForTraceabilityDTO from aliased columns, so the named queries only
		/// need to supply Id, Name, BarcodeSummary, FamilyName and HasLotControlOnSale in any
		/// column order.
		/// </summary>
		public class ProductForTraceabilityTransformer : IResultTransformer
		{
			public object TransformTuple(object[] tuple, string[] aliases)
			{
				var aliasedTuple = new Dictionary<string, object>();

				for (var i = 0; i < tuple.Length; i++)
				{
					// Dictionary.Add throws if two columns share an alias, and the lookups below
					// throw if a required alias is missing.
					aliasedTuple.Add(aliases[i], tuple[i]);
				}

				// Convert returns 0, "" and false for a null value, so null database values become
				// defaults rather than exceptions.
				var id = Convert.ToInt32(aliasedTuple["Id"]);
				var name = Convert.ToString(aliasedTuple["Name"]);
				var barcodeSummary = Convert.ToString(aliasedTuple["BarcodeSummary"]);
				var familyName = Convert.ToString(aliasedTuple["FamilyName"]);
				var hasLotControlOnSale = Convert.ToBoolean(aliasedTuple["HasLotControlOnSale"]);

				return new ProductDetailsForTraceabilityDTO
				{
					Id = id,
					Name = name,
					FamilyName = familyName,
					BarcodeSummary = barcodeSummary,
					HasLotControlOnSale = hasLotControlOnSale
				};
			}

			/// <summary>
			/// Rows are returned unchanged; all the work happens per tuple.
			/// </summary>
			public IList TransformList(IList collection)
			{
				return collection;
			}
		}

		/// <summary>
		/// Two-step transformer: each row becomes an intermediate category-and-tag record, and
		/// TransformList groups those records into one CategoryInProductDTO per category.
		/// </summary>
		private class CategoryInProductTransformer : IResultTransformer
		{
			private class CategoryTag
			{
				public int Id { get; set; }
				public string Name { get; set; }
				public string Tag { get; set; }
			}

			/// <summary>
			/// Reads Id, Name and Tag by alias into the intermediate record, with the same alias
			/// rules as the traceability transformer.
			/// </summary>
			public object TransformTuple(object[] tuple, string[] aliases)
			{
				var aliasedTuple = new Dictionary<string, object>();

				for (var i = 0; i < tuple.Length; i++)
				{
					aliasedTuple.Add(aliases[i], tuple[i]);
				}

				var id = Convert.ToInt32(aliasedTuple["Id"]);
				var name = Convert.ToString(aliasedTuple["Name"]);
				var tag = Convert.ToString(aliasedTuple["Tag"]);

				return new CategoryTag
				{
					Id = id,
					Name = name,
					Tag = tag
				};
			}

			/// <summary>
			/// Groups by category id in the order each id first appears; the name comes from the
			/// first row and empty tags are skipped, so rows (4, "A", "x"), (4, "A", "y") give one
			/// DTO with tags ["x", "y"], and (7, "B", "") gives tags [].
			/// </summary>
			public IList TransformList(IList collection)
			{
				return (from x in collection.Cast<CategoryTag>().ToList()
						group x by x.Id into g
						select new CategoryInProductDTO
						{
							Id = g.Key,
							Name = g.First().Name,
							Tags = (from c in g where c.Tag.Length > 0 select c.Tag).ToArray()
						}).ToList();
			}
		}
	}
}
