/*
 * Builds database exporters for one workplace. Each exporter gets an ordered list of table names,
 * and most of them come with a T-SQL SELECT text that picks the rows of that table belonging to
 * the workplace. Create makes a new DBExporter and registers the full list by chaining Add and
 * AddWithDeletionDate calls. It takes the query texts from the nested Query class, whose static
 * methods put the workplace id into fixed SQL. CreateForInitialData builds that same exporter and
 * then hands WithDataOnlyFrom a subset of the table names. The required-module query is the one
 * text built from stored server settings, and those settings are loaded again on every Create
 * call.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl {

	/// <summary>
	/// Factory behind IDBExporterFactory. It keeps no state between calls apart from the two
	/// injected collaborators, so every call builds and returns a new exporter.
	/// </summary>
	public class DBExporterFactory :
		IDBExporterFactory {
		/// <summary>
		/// Source of the server settings. Create calls Load on it each time, and the loaded
		/// settings decide which rows the RequiredModule query returns.
		/// </summary>
		private readonly IObjectPersister<ServerSettings> settingsStore;
		/// <summary>
		/// Passed to every new DBExporter together with the caller's language code. This class
		/// never calls it.
		/// </summary>
		private readonly IDBTranslator dbTranslator;

		/// <summary>
		/// Only stores the two collaborators. No query is built and no settings are loaded until
		/// Create runs.
		/// </summary>
		public DBExporterFactory(IObjectPersister<ServerSettings> settingsStore, IDBTranslator dbTranslator) {
			this.settingsStore = settingsStore;
			this.dbTranslator = dbTranslator;
		}

		/// <summary>
		/// Starts from the full exporter built by Create and passes a fixed subset of table names
		/// to WithDataOnlyFrom. The workplace id and language code therefore have the same effect
		/// as in Create.
		/// </summary>
		public IDBExporter CreateForInitialData(int workplaceId, string languageCode) {
			// WithDataOnlyFrom is reached through the concrete DBExporter type. The cast holds
			// because Create constructs a DBExporter, but it throws InvalidCastException if Create
			// ever returns another IDBExporter implementation.
			var exporter = (DBExporter)Create(workplaceId, languageCode);

			// Every name in this list is also registered in Create, including CustomerType, which
			// Create adds through AddWithDeletionDate. When a name is added here, keep it in step
			// with an entry in Create.
			return exporter.WithDataOnlyFrom(
				"RequiredModule",
				"EmailAccount",
				"Company", "Vat", "PriceList",
				"Serie",
				"KitchenPrintTemplate",
				"SettingsFile",
				"CustomerType",
				"SmartMenuOrderSettings", "DeliveryArea", "DeliveryAreaCoordinates", "TakeOutSettingsService",
				"SifSettings",
				// Workplace
				"Workplace", "WorkplaceValue",
				"WorkplaceEmailSettings",
				"WorkplaceAdditionalSeries",
				"SmartMenuWorkplaceGroupSettings", "DigitalMenuByWorkplaceSettings"
			);
		}

		/// <summary>
		/// All query texts are built eagerly while the chain runs. This means one call runs every
		/// Query method once and loads the server settings once, even if the caller later restricts
		/// the exporter to a few tables.
		/// </summary>
		public IDBExporter Create(int workplaceId, string languageCode) {
			// Each Add returns the exporter, so the order of this chain is the order in which
			// tables are registered. Link tables such as PaymentMethodPosGroups are added right
			// after the table they extend. A null second argument registers a table without any
			// workplace query text, and DBExporter decides how such a table is read.
			return
				new DBExporter(dbTranslator, languageCode)
					// Por tabla
					.Add("Color", null)
					.Add("Size", null)
					.Add("RequiredModule", Query.RequiredModules(settingsStore.Load()))
					.Add("Company", null)
					.Add("Vat", null)
					.Add("PriceList", Query.PriceLists(workplaceId))
					.Add("SystemOfMeasurement", null)
					.Add("UnitOfMeasurement", null)

					// EmailAccount
					.Add("EmailAccount", null)
					.AddWithDeletionDate("CustomerType")

					// Settings
					.Add("SettingsFile", Query.SettingsFile(workplaceId))

					.Add("Serie", Query.Serie(workplaceId))
					.Add("KitchenPrintTemplate", Query.KitchenPrintTemplate(workplaceId))
					.Add("SmartMenuOrderSettings", Query.SmartMenuOrderSettings(workplaceId))
					.Add("DeliveryArea", Query.DeliveryArea(workplaceId))
					.Add("DeliveryAreaCoordinates", Query.DeliveryAreaCoordinates(workplaceId))
					.Add("TakeOutSettingsService", Query.TakeOutSettingsService(workplaceId))

					// Sif Settings
					.Add("SifSettings", Query.WorkplaceSifSettings(workplaceId))

					// Workplace
					.Add("Workplace", Query.Workplace(workplaceId))
					.Add("WorkplaceValue", Query.WorkplaceValue(workplaceId))
					.Add("WorkplaceAdditionalSeries", Query.WorkplaceAdditionalSeries(workplaceId))
					.Add("WorkplaceEmailSettings", Query.WorkplaceEmailSettings(workplaceId))

					.Add("MyAgoraAccount", Query.MyAgoraAccounts(workplaceId))
					.Add("WorkplaceMyAgoraAccount", Query.WorkPlaceMyAgoraAccounts(workplaceId))

					// Garantizar el orden, por si una bd vieja estaba sin estas tablas
					.Add("CustomPermission", null)

					.Add("Image", Query.Image(workplaceId))

					.Add("DisplayProfile", Query.DisplayProfile(workplaceId))
					.Add("DisplayProfileCommonAction", Query.DisplayProfileCommonAction(workplaceId))
					.Add("DisplayProfileOtherAction", Query.DisplayProfileOtherAction(workplaceId))
					.Add("DisplayProfileQuickAction", Query.DisplayProfileQuickAction(workplaceId))
					.Add("DisplayProfileSelectLocationAction", Query.DisplayProfileSelectLocationAction(workplaceId))
					.Add("CustomActionButton", null)

					.Add("PosGroup", Query.PosGroups(workplaceId))
					.AddWithDeletionDate("LineCancellationReason")
					.Add("PaymentMethod", Query.PaymentMethod(workplaceId))
					.Add("PaymentMethodPosGroups", Query.PaymentMethodPosGroups(workplaceId))
					.Add("Warehouse", Query.Warehouse(workplaceId))
					.Add("WarehousePosGroups", Query.WarehousePosGroups(workplaceId))

					.Add("NamedDiscount", Query.NamedDiscount(workplaceId))
					.Add("NamedDiscountPosGroups", Query.NamedDiscountPosGroups(workplaceId))

					.Add("UserProfile", Query.UserProfile(workplaceId))
					.Add("ProfileCustomPermission", Query.ProfileCustomPermission(workplaceId))
					.Add("ProfilePermission", Query.ProfilePermission(workplaceId))
					.Add("User", Query.User(workplaceId))
					.Add("UserPosGroups", Query.UserPosGroups(workplaceId))

					.Add("PriceListPosGroups", Query.PriceListPosGroups(workplaceId))

					// Huellas
					.Add("Fingerprint", Query.Fingerprint(workplaceId))

					.Add("PredefinedNote", Query.PredefinedNotes(workplaceId))
					.Add("PredefinedNotesGroups", Query.PredefinedNotesGroups(workplaceId))
					.AddWithDeletionDate("PreparationOrder")
					.AddWithDeletionDate("PreparationType")

					.Add("CouponPrintTemplate", Query.CouponPrintTemplate(workplaceId))
					.Add("PrintTemplate", Query.PrintTemplate(workplaceId))
					
					.Add("EscPosTemplate", Query.EscPosTemplate(workplaceId))
					.Add("RdlTemplate", Query.RdlTemplate(workplaceId))
					.Add("WorkplaceAdditionalPrintTemplates", Query.WorkplaceAdditionalPrintTemplates(workplaceId))
					.Add("EscPosTemplateElement", Query.EscPosTemplateElement(workplaceId))
					.Add("TextElement", Query.TextElement(workplaceId))
					.Add("ImageElement", Query.ImageElement(workplaceId))

					// Pos envía cierre de caja y hacen falta las impresoras
					.Add("Pos", Query.Pos(workplaceId))
					.Add("KitchenPrinter", Query.KitchenPrinter(workplaceId))
					.Add("KitchenPrinterPreparationType", Query.KitchenPrinterPreparationType(workplaceId))
					.Add("AdditionalKitchenPrinterPreparationType", Query.AdditionalKitchenPrinterPreparationType(workplaceId))

					.Add("Map", Query.Maps(workplaceId))
					.Add("MapPosGroups", Query.MapPosGroups(workplaceId))

					// Ofertas
					.Add("SaleFormatPrice", Query.SaleFormatPrice(workplaceId))
					.Add("PackStrategy", Query.PackStrategy(workplaceId))
					.Add("PackStrategySourceSaleFormat", Query.PackStrategySourceSaleFormat(workplaceId))
					.Add("PackStrategyTargetSaleFormat", Query.PackStrategyTargetSaleFormat(workplaceId))
					.Add("DiscountStrategy", Query.DiscountStrategy(workplaceId))
					.Add("DiscountStrategySaleFormat", Query.DiscountStrategySaleFormat(workplaceId))
					.Add("FixedPriceStrategy", Query.FixedPriceStrategy(workplaceId))
					.Add("FixedPriceStrategySaleFormat", Query.FixedPriceStrategySaleFormat(workplaceId))
					.Add("FixedPricesByPriceList", Query.FixedPricesByPriceList(workplaceId))
					.Add("Offer", Query.Offers(workplaceId))
					.Add("OfferPosGroups", Query.OffersPosGroups(workplaceId))

					.Add("Customer", Query.Customer(workplaceId))
					.Add("CustomerOffer", Query.CustomerOffer(workplaceId))
					.Add("CustomerDeliveryAddress", Query.CustomerDeliveryAddress(workplaceId))
					.Add("CustomerPosGroups", Query.CustomerPosGroups(workplaceId))
					.Add("CustomerSpecialPrice", Query.CustomerSpecialPrice(workplaceId))

					.Add("MajorGroup", Query.MajorGroup(workplaceId))

					.Add("Family", Query.Family(workplaceId))
					.Add("FamilyPosGroups", Query.FamilyPosGroups(workplaceId))

					.Add("Category", Query.Category(workplaceId))
					.Add("CategoryPosGroups", Query.CategoryPosGroups(workplaceId))
					.Add("CategoryTags", Query.CategoryTags(workplaceId))
					.Add("CategorySchedules", Query.CategorySchedules(workplaceId))

					.Add("TicketBAIAdditionalEpigraph", Query.TicketBAIAdditionalEpigraph(workplaceId))

					.Add("Allergen", null)
					.Add("ProductTag", null)

					.Add("Product", Query.Product(workplaceId))
					.Add("ProductSize", Query.ProductSize(workplaceId))
					.Add("ProductColor", Query.ProductColor(workplaceId))
					.Add("ProductBarcode", Query.ProductBarcode(workplaceId))
					.Add("ProductCategory", Query.ProductCategory(workplaceId))
					.Add("ProductAllergen", Query.ProductAllergen(workplaceId))
					.Add("ProductRecipe", Query.ProductRecipe(workplaceId))
					.Add("ProductTags", Query.ProductTags(workplaceId))

					.Add("SaleFormat", Query.SaleFormat(workplaceId))
					.Add("AddinRole", Query.AddinRole(workplaceId))
					.Add("AddinRoleAddin", Query.AddinRoleAddin(workplaceId))

					.Add("MenuGroup", Query.MenuGroup(workplaceId))
					.Add("StorageOptions", Query.StorageOptions(workplaceId))

					.Add("CouponSettings", Query.CouponSettings(workplaceId))
					.Add("CouponSettingsPosGroups", Query.CouponSettingsPosGroups(workplaceId))

					.Add("SaleCenter", Query.SaleCenter(workplaceId))
					.Add("SaleCenterPosGroups", Query.SaleCenterPosGroups(workplaceId))
					.Add("SaleLocation", Query.SaleLocation(workplaceId))
					.Add("CategorySaleCenters", Query.CategorySaleCenters(workplaceId))
					.Add("KitchenPrinterSaleCenter", Query.KitchenPrinterSaleCenter(workplaceId))

					// La tabla es para centros de venta
					.Add("PriceListSchedule", Query.PriceListSchedule(workplaceId))

					// Indexación del grupo de productos
					.Add("IndexedGroup", Query.IndexedGroup(workplaceId))
					.Add("IndexItem", Query.IndexItem(workplaceId))

					.Add("SystemCloseOut", Query.SystemCloseOut(workplaceId))

					.Add("DeliveryPersonBalance", Query.DeliveryPersonBalance(workplaceId))

					// Pantallas de cocina
					.Add("KitchenDisplay", Query.KitchenDisplay(workplaceId))
					.Add("KitchenDisplaySaleCenter", Query.KitchenDisplaySaleCenter(workplaceId))
					.Add("KitchenDisplayPreparationType", Query.KitchenDisplayPreparationType(workplaceId))
					.Add("KitchenDisplayPreparationOrder", Query.KitchenDisplayPreparationOrder(workplaceId))
					.Add("KitchenDisplayMainLineStatus", Query.KitchenDisplayMainLineStatus(workplaceId))
					.Add("KitchenDisplaySecondaryLineStatus", Query.KitchenDisplaySecondaryLineStatus(workplaceId))
					.Add("KitchenDisplayCounterFilterStatus", Query.KitchenDisplayCounterFilterStatus(workplaceId))

					.Add("SmartMenuWorkplaceGroupSettings", null) //Parche para añadir esta configuración al Full Export y evitar un assertion en la versión anterior.
					.Add("DigitalMenuByWorkplaceSettings", null) //Parche para añadir esta configuración al Full Export y evitar un assertion en la versión anterior.

					// Balanzas
					.Add("ScaleCounter", Query.ScaleCounter(workplaceId))
					.Add("ScaleKey", Query.ScaleKey(workplaceId))
					.Add("ScaleSection", Query.ScaleSection(workplaceId))
				;
		}

		/// <summary>
		/// Static SQL builders, one per exported table. Each returns T-SQL text with the workplace
		/// id written into every {0} placeholder. Most of them keep only rows that are not
		/// soft-deleted (DeletionDate is null) and that a live PosGroup of the workplace can reach.
		/// </summary>
		public class Query {

			#region Constantes

			/// <summary>
			/// Batch prefix that fills a table variable with the ids of IndexedGroup rows for this
			/// workplace. KeyName is split at its first underscore into an entity name and a
			/// numeric id. For example, 'Family_15' has CHARINDEX 7, so SUBSTRING(1, 6) gives
			/// 'Family' and the rest, from position 8 with length 9 - 7 = 2, gives 15.
			/// ProductGroups keys must name a live PosGroup of the workplace, while Family and
			/// Category keys must name a family or category assigned to the workplace.
			/// </summary>
			private const string VALID_INDEXED_GROUP_IDS_TABLE = @"
declare @ValidIndexedGroupIds table (Id int)

insert into @ValidIndexedGroupIds
-- Cojo los ProductGroups
select ig.Id
from IndexedGroup ig
where 
		
	-- EntityName
	SUBSTRING(ig.KeyName, 1, CHARINDEX('_', ig.KeyName) - 1) = 'ProductGroups' and
	-- PosGroupId 
	CONVERT(int, SUBSTRING(ig.KeyName, CHARINDEX('_', ig.KeyName) + 1, LEN(ig.KeyName) - CHARINDEX('_', ig.KeyName))) in (
		select Id from PosGroup where WorkplaceId = {0} and DeletionDate is null
	)
	
union

-- Cojo las Familias
select ig.Id
from IndexedGroup ig
where 
		
	-- EntityName
	SUBSTRING(ig.KeyName, 1, CHARINDEX('_', ig.KeyName) - 1) = 'Family' and
	-- Id 
	CONVERT(int, SUBSTRING(ig.KeyName, CHARINDEX('_', ig.KeyName) + 1, LEN(ig.KeyName) - CHARINDEX('_', ig.KeyName))) in (
		select fw.FamilyId from FamilyWorkplaces fw where fw.WorkplaceId = {0}
	)

union

-- Cojo las Categorías
select ig.Id
from IndexedGroup ig
where 
		
	-- EntityName
	SUBSTRING(ig.KeyName, 1, CHARINDEX('_', ig.KeyName) - 1) = 'Category' and
	-- Id 
	CONVERT(int, SUBSTRING(ig.KeyName, CHARINDEX('_', ig.KeyName) + 1, LEN(ig.KeyName) - CHARINDEX('_', ig.KeyName))) in (
		select cw.CategoryId from CategoryWorkplaces cw where cw.WorkplaceId = {0}
	)
";
			#endregion

			/// <summary>
			/// Categories assigned to the workplace through CategoryWorkplaces, with distinct
			/// removing repeats from several link rows. In SQL Server ascending order puts null
			/// parents first, so top-level categories lead and the rest come grouped by parent id.
			/// </summary>
			public static string Category(int workplaceId) {
				return @"
select distinct c.*
from Category c inner join CategoryWorkplaces cw on c.Id = cw.CategoryId 
where cw.WorkplaceId = {0}
order by c.ParentCategoryId, c.Id".F(workplaceId);
			}

			/// <summary>
			/// Category-to-group links where both the category and the group are live and the group
			/// belongs to the workplace.
			/// </summary>
			public static string CategoryPosGroups(int workplaceId) {
				return @"select distinct cpg.*
from
	CategoryPosGroups cpg
	inner join Category c on c.Id = cpg.CategoryId and c.DeletionDate is null
	inner join PosGroup pg on cpg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Tags of every category assigned to the workplace. No DeletionDate test is applied to
			/// the category here.
			/// </summary>
			public static string CategoryTags(int workplaceId) {
				return @"select distinct ct.*
from
	CategoryTags ct 
	inner join CategoryWorkplaces cw on ct.CategoryId = cw.CategoryId
where
	cw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// A link is kept only when its sale center and its category are both assigned to this
			/// workplace. Both join paths test the same workplace id.
			/// </summary>
			public static string CategorySaleCenters(int workplaceId) {
				return @"select distinct cs.*
from
	CategorySaleCenters cs 
	inner join SaleCenterWorkplaces sw on cs.SaleCenterId = sw.SaleCenterId
	inner join CategoryWorkplaces cw on cs.CategoryId = cw.CategoryId and cw.WorkplaceId = {0}
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Schedules of the categories assigned to the workplace, following the same reach rule
			/// as CategoryTags.
			/// </summary>
			public static string CategorySchedules(int workplaceId) {
				return @"select distinct cs.*
from CategorySchedules cs
inner join CategoryWorkplaces cw on cs.CategoryId = cw.CategoryId
where
	cw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// This is the pattern used for every entity with a ValidForAllPosGroups flag. The
			/// setting is left-joined to its link rows and then to live PosGroups, either through a
			/// link or to every live group when the flag is 1. The WHERE test on pg.WorkplaceId
			/// drops rows where no group matched. For example, a flagged setting and a workplace
			/// with live groups 3 and 4 give two joined rows, both pass, and distinct leaves one.
			/// </summary>
			public static string CouponSettings(int workplaceId) {
				return @"select distinct cs.*
	from CouponSettings cs 
		left join CouponSettingsPosGroups cspg
			on cspg.CouponSettingsId = cs.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (cspg.PosGroupId = pg.Id or cs.ValidForAllPosGroups = 1)
	where
		pg.WorkplaceId = {0} and cs.DeletionDate is null".F(workplaceId);
			}

			/// <summary>
			/// Links whose coupon setting is live and whose group is a live group of the workplace.
			/// </summary>
			public static string CouponSettingsPosGroups(int workplaceId) {
				return @"select distinct cspg.*
from
	CouponSettingsPosGroups cspg
	inner join CouponSettings cs on cs.Id = cspg.CouponSettingsId and cs.DeletionDate is null
	inner join PosGroup pg on cspg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Customers reached with the CouponSettings reach rule. The ordering puts customers
			/// with no parent first, as SQL Server sorts nulls first.
			/// </summary>
			public static string Customer(int workplaceId) {
				return @"select distinct c.* 
from Customer c
left join CustomerPosGroups cpg
	on cpg.CustomerId = c.Id
left join PosGroup pg
	on pg.DeletionDate is null and (cpg.PosGroupId = pg.Id or c.ValidForAllPosGroups = 1)
where c.DeletionDate is null and pg.WorkplaceId = {0}
order by c.ParentCustomerId, c.Id".F(workplaceId);
			}

			/// <summary>
			/// An offer-customer pair is exported only when both sides are reachable: the offer by
			/// a live group of the workplace and the customer by the Customer query's rule. The two
			/// IN subqueries repeat those reach rules so this table matches the rows the Offer and
			/// Customer queries export.
			/// </summary>
			public static string CustomerOffer(int workplaceId) {
				return @"select distinct co.*
from
	CustomerOffer co
	inner join Customer c on co.CustomerId = c.Id and c.DeletionDate is null
where 
	co.OfferId in (
		select distinct o.Id
		from
			Offer o
			left join OfferPosGroups opg on opg.OfferId = o.Id
			left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
		where
			o.DeletionDate is null and pg.WorkplaceId = {0}
) and c.Id in (
	select distinct c.Id 
	from Customer c
	left join CustomerPosGroups cpg
		on cpg.CustomerId = c.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (cpg.PosGroupId = pg.Id or c.ValidForAllPosGroups = 1)
	where c.DeletionDate is null and pg.WorkplaceId = {0}
)".F(workplaceId);
			}

			/// <summary>
			/// Links whose own group is a live group of the workplace. The subquery also requires
			/// the customer to be among those the Customer query exports, which it always is when
			/// the first condition holds for a live customer.
			/// </summary>
			public static string CustomerPosGroups(int workplaceId) {
				return @"
select distinct cpg.*
from
	CustomerPosGroups cpg
	inner join Customer c on cpg.CustomerId = c.Id and c.DeletionDate is null
	inner join PosGroup pg on cpg.PosGroupId = pg.Id and pg.WorkplaceId = {0} and pg.DeletionDate is null
where 
	c.Id in (
		select distinct c.Id 
		from Customer c
		left join CustomerPosGroups cpg
			on cpg.CustomerId = c.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (cpg.PosGroupId = pg.Id or c.ValidForAllPosGroups = 1)
		where c.DeletionDate is null and pg.WorkplaceId = {0}
)".F(workplaceId);
			}

			/// <summary>
			/// Delivery addresses of live customers that the Customer query's reach rule keeps for
			/// this workplace.
			/// </summary>
			public static string CustomerDeliveryAddress(int workplaceId) {
				return @"
select distinct cda.*
from
	CustomerDeliveryAddress cda
	inner join Customer c on cda.CustomerId = c.Id and c.DeletionDate is null
where 
	c.Id in (
	select distinct c.Id 
		from Customer c
		left join CustomerPosGroups cpg
			on cpg.CustomerId = c.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (cpg.PosGroupId = pg.Id or c.ValidForAllPosGroups = 1)
		where c.DeletionDate is null and pg.WorkplaceId = {0}
)".F(workplaceId);
			}

			/// <summary>
			/// Special prices whose customer is reachable under the CouponSettings rule. Distinct
			/// collapses the repeated rows that come from a customer matching several groups.
			/// </summary>
			public static string CustomerSpecialPrice(int workplaceId) {
				return @"select distinct csp.*
from CustomerSpecialPrice csp
inner join Customer c on c.Id = csp.CustomerId
left join CustomerPosGroups cpg
	on cpg.CustomerId = c.Id
left join PosGroup pg
	on pg.DeletionDate is null and (cpg.PosGroupId = pg.Id or c.ValidForAllPosGroups = 1)
where c.DeletionDate is null and pg.WorkplaceId = {0}
".F(workplaceId);
			}

			/// <summary>
			/// Balances carrying this workplace id, limited to users that are not soft-deleted.
			/// </summary>
			public static string DeliveryPersonBalance(int workplaceId) {
				return @"
select d.*
from DeliveryPersonBalance d inner join [User] u on d.UserId = u.Id
where WorkplaceId = {0} and u.DeletionDate is null
".F(workplaceId);
			}

			/// <summary>
			/// A two-statement batch: the constant fills the table variable with the workplace id,
			/// and the appended SELECT, which has no placeholder, returns the full rows for those
			/// ids.
			/// </summary>
			public static string IndexedGroup(int workplaceId) {
				return VALID_INDEXED_GROUP_IDS_TABLE.F(workplaceId) + @"
select ig.* 
from IndexedGroup ig
where Id in (
	select Id from @ValidIndexedGroupIds
)";
			}

			/// <summary>
			/// FormatWith fills the prefix and .F fills the appended text separately. In C# the
			/// member call binds tighter than +, so each literal gets its own workplace id. An item
			/// is kept when its group is valid and its entity is a family, category or product of
			/// the workplace. Both product type names are checked against ProductWorkplaces, and
			/// any other EntityTypeName is dropped.
			/// </summary>
			public static string IndexItem(int workplaceId) {
				return VALID_INDEXED_GROUP_IDS_TABLE.FormatWith(workplaceId) + @"
select ii.* 
from IndexItem ii
where ii.IndexedGroupId in (
	select Id from @ValidIndexedGroupIds
) and (
	
	-- La familia pertenece
	(
		ii.EntityTypeName = 'Family' and
		ii.EntityId in (select fw.FamilyId from FamilyWorkplaces fw where fw.WorkplaceId = {0})
	)
	
	or
	
	-- La categoría pertenece
	(
		ii.EntityTypeName = 'Category' and
		ii.EntityId in (select cw.CategoryId from CategoryWorkplaces cw where cw.WorkplaceId = {0})
	)

	-- El producto de venta directa pertenece
	or 
	(
		ii.EntityTypeName = 'ProductForDirectSale' and
		ii.EntityId in (select pw.ProductId	from ProductWorkplaces pw where pw.WorkplaceId = {0})
	)

	-- El producto de venta pertenece
	or 
	(
		ii.EntityTypeName = 'Product' and
		ii.EntityId in (select pw.ProductId from ProductWorkplaces pw where pw.WorkplaceId = {0})
	)

)".F(workplaceId);
			}

			/// <summary>
			/// Only profiles set as the action display profile of a live Pos in a live group of the
			/// workplace. A profile that no such Pos uses is left out even when it is live.
			/// </summary>
			public static string DisplayProfile(int workplaceId) {
				return @"
select distinct dp.* 
from 
	DisplayProfile dp 
	inner join Pos p on dp.Id = p.ActionDisplayProfileId and p.DeletionDate is null and dp.DeletionDate is null
	inner join PosGroup pg on pg.Id = p.GroupId and pg.DeletionDate is null
where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Common actions of the profiles the DisplayProfile query keeps, using the same Pos
			/// and PosGroup reach so that child rows never point at an unexported profile.
			/// </summary>
			public static string DisplayProfileCommonAction(int workplaceId) {
				return @"
select distinct dpca.* 
from 
	DisplayProfileCommonAction dpca 
	inner join DisplayProfile dp on dpca.DisplayProfileId = dp.Id and dp.DeletionDate is null
	inner join Pos p on dp.Id = p.ActionDisplayProfileId and p.DeletionDate is null
	inner join PosGroup pg on pg.Id = p.GroupId and pg.DeletionDate is null
where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach as DisplayProfileCommonAction, applied to the select-location actions.
			/// </summary>
			public static string DisplayProfileSelectLocationAction(int workplaceId) {
				return @"
select distinct dpca.* 
from 
	DisplayProfileSelectLocationAction dpca 
	inner join DisplayProfile dp on dpca.DisplayProfileId = dp.Id and dp.DeletionDate is null
	inner join Pos p on dp.Id = p.ActionDisplayProfileId and p.DeletionDate is null
	inner join PosGroup pg on pg.Id = p.GroupId and pg.DeletionDate is null
where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach as DisplayProfileCommonAction, applied to the other actions.
			/// </summary>
			public static string DisplayProfileOtherAction(int workplaceId) {
				return @"
select distinct dpoa.* 
from 
	DisplayProfileOtherAction dpoa 
	inner join DisplayProfile dp on dpoa.DisplayProfileId = dp.Id and dp.DeletionDate is null
	inner join Pos p on dp.Id = p.ActionDisplayProfileId and p.DeletionDate is null
	inner join PosGroup pg on pg.Id = p.GroupId and pg.DeletionDate is null
where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach as DisplayProfileCommonAction, applied to the quick actions.
			/// </summary>
			public static string DisplayProfileQuickAction(int workplaceId) {
				return @"
select distinct dpqa.* 
from 
	DisplayProfileQuickAction dpqa 
	inner join DisplayProfile dp on dpqa.DisplayProfileId = dp.Id and dp.DeletionDate is null
	inner join Pos p on dp.Id = p.ActionDisplayProfileId and p.DeletionDate is null
	inner join PosGroup pg on pg.Id = p.GroupId and pg.DeletionDate is null
where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Families assigned to the workplace. As with categories, SQL Server sorts null parent
			/// ids first, so root families come before their children's groups.
			/// </summary>
			public static string Family(int workplaceId) {
				return @"select distinct f.*
from
	Family f
	inner join FamilyWorkplaces fw on f.Id = fw.FamilyId
where 
	fw.WorkplaceId = {0}
order by f.ParentFamilyId, f.Id".F(workplaceId);
			}

			/// <summary>
			/// Family-to-group links where the family and the group are live and the group belongs
			/// to the workplace.
			/// </summary>
			public static string FamilyPosGroups(int workplaceId) {
				return @"select distinct fpg.*
from 
	FamilyPosGroups fpg
	inner join Family f on fpg.FamilyId = f.Id and f.DeletionDate is null
	inner join PosGroup pg on fpg.PosGroupId = pg.Id and pg.DeletionDate is null
where 
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Union of every image id that an exported entity can reference. Sale formats,
			/// categories and families are reached through their workplace link tables, and sale
			/// centers, users, named discounts and payment methods through the ValidForAllPosGroups
			/// rule. Images of predefined notes, allergens and product tags are taken with no
			/// workplace filter. Pos screen and screen-saver images require a live Pos in a live
			/// group of the workplace.
			/// </summary>
			public static string Image(int workplaceId) {
				return @"
select * from [Image]
where Id in (
	select distinct i.Id
	from [Image] i 
		inner join SaleFormat s on s.StyleImageId = i.Id
		inner join ProductWorkplaces pw on pw.SaleFormatId = s.Id and pw.WorkplaceId = {0}

	union

	select distinct i.Id 
	from [Image] i 
		inner join Category c on c.StyleImageId = i.Id
		inner join CategoryWorkplaces cw on c.Id = cw.CategoryId and cw.WorkplaceId = {0}

	union

	select distinct i.Id 
	from [Image] i 
		inner join Family f on f.StyleImageId = i.Id
		inner join FamilyWorkplaces fw on f.Id = fw.FamilyId and fw.WorkplaceId = {0}

	union

	select distinct i.Id 
	from [Image] i 
		inner join SaleCenter s on s.StyleImageId = i.Id
		left outer join SaleCenterPosGroups spg on spg.SaleCenterId = s.Id
		left outer join PosGroup pg on pg.DeletionDate is null and (pg.Id = spg.PosGroupId or s.ValidForAllPosGroups = 1)
	where 
		pg.WorkplaceId = {0} and s.DeletionDate is null

	union

	select distinct i.Id 
	from [Image] i 
		inner join [User] u on u.StyleImageId = i.Id
		left outer join UserPosGroups upg on upg.UserId = u.Id
		left outer join PosGroup pg on pg.DeletionDate is null and (pg.Id = upg.PosGroupId or u.ValidForAllPosGroups = 1)
	where 
		pg.WorkplaceId = {0} and u.DeletionDate is null

	union 

	select distinct i.Id 
	from [Image] i 
		inner join NamedDiscount n on n.StyleImageId = i.Id
		left outer join NamedDiscountPosGroups ndpg on ndpg.NamedDiscountId = n.Id
		left outer join PosGroup pg on pg.DeletionDate is null and (pg.Id = ndpg.PosGroupId or n.ValidForAllPosGroups = 1)
	where 
		pg.WorkplaceId = {0}

	union 

	select distinct i.Id 
	from [Image] i 
		inner join AddinRole ar on ar.StyleImageId = i.Id
		inner join ProductWorkplaces pw on pw.SaleFormatId = ar.SaleFormatId and pw.WorkplaceId = {0}

	union 

	select distinct i.Id 
	from [Image] i 
		inner join AddinRole ar on ar.StyleImageId = i.Id
		inner join AddinRoleAddin ara on ara.AddinRoleId = ar.Id
		inner join ProductWorkplaces pw on pw.SaleFormatId = ar.SaleFormatId and pw.WorkplaceId = {0}
	
	union

	select distinct i.Id
	from [Image] i
		inner join PaymentMethod pm on pm.StyleImageId = i.Id
		left outer join PaymentMethodPosGroups pmpg
			on pmpg.PaymentMethodId = pm.Id
		left outer join PosGroup pg
			on pg.DeletionDate is null and (pmpg.PosGroupId = pg.Id or pm.ValidForAllPosGroups = 1)
		where
			pm.DeletionDate is null and pg.WorkplaceId = {0}

	union

	select distinct i.Id
	from [Image] i
		inner join PredefinedNote pn on pn.StyleImageId = i.Id

	union

	select distinct i.Id
	from [Image] i
		inner join Allergen a on a.ImageId = i.Id

	union

	select distinct i.Id
	from [Image] i
		inner join ProductTag pt on pt.ImageId = i.Id

	union

	select distinct i.Id 
	from [Image] i
		inner join Pos p on p.ScreenImageId = i.Id
		inner join PosGroup pg on pg.Id = p.GroupId
	where 
		pg.WorkplaceId = {0} and p.DeletionDate is null and pg.DeletionDate is null
	
	union

	select distinct i.Id 
	from [Image] i
		inner join Pos p on p.DisplayScreenSaverImageId = i.Id
		inner join PosGroup pg on pg.Id = p.GroupId
	where 
		pg.WorkplaceId = {0} and p.DeletionDate is null and pg.DeletionDate is null
)".F(workplaceId);
			}

			/// <summary>
			/// Kitchen displays that are live and serve at least one sale center assigned to the
			/// workplace.
			/// </summary>
			public static string KitchenDisplay(int workplaceId) {
				return @"select distinct kd.*
from
	KitchenDisplay kd
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	kd.DeletionDate is null and sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Display-to-sale-center links of live displays whose sale center is assigned to the
			/// workplace.
			/// </summary>
			public static string KitchenDisplaySaleCenter(int workplaceId) {
				return @"select distinct kdsc.*
from 
	KitchenDisplaySaleCenter kdsc
	inner join KitchenDisplay kd on kdsc.KitchenDisplayId = kd.Id and kd.DeletionDate is null
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Each KitchenDisplay child query reuses the display's reach through its sale centers,
			/// so a child row is exported only when its display is exported too.
			/// </summary>
			public static string KitchenDisplayPreparationType(int workplaceId) {
				return @"select distinct kdp.*
from 
	KitchenDisplayPreparationType kdp
	inner join KitchenDisplay kd on kd.Id = kdp.KitchenDisplayId and kd.DeletionDate is null
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id 
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach rule as KitchenDisplayPreparationType, applied to preparation orders.
			/// </summary>
			public static string KitchenDisplayPreparationOrder(int workplaceId) {
				return @"select distinct kdp.*
from 
	KitchenDisplayPreparationOrder kdp
	inner join KitchenDisplay kd on kd.Id = kdp.KitchenDisplayId and kd.DeletionDate is null
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id 
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach rule as KitchenDisplayPreparationType, applied to main line statuses.
			/// </summary>
			public static string KitchenDisplayMainLineStatus(int workplaceId) {
				return @"select distinct kds.*
from 
	KitchenDisplayMainLineStatus kds
	inner join KitchenDisplay kd on kd.Id = kds.KitchenDisplayId and kd.DeletionDate is null
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id 
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach rule as KitchenDisplayPreparationType, applied to secondary line
			/// statuses.
			/// </summary>
			public static string KitchenDisplaySecondaryLineStatus(int workplaceId) {
				return @"select distinct kds.*
from 
	KitchenDisplaySecondaryLineStatus kds
	inner join KitchenDisplay kd on kd.Id = kds.KitchenDisplayId and kd.DeletionDate is null
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id 
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same reach rule as KitchenDisplayPreparationType, applied to counter filter
			/// statuses.
			/// </summary>
			public static string KitchenDisplayCounterFilterStatus(int workplaceId) {
				return @"select distinct kds.*
from 
	KitchenDisplayCounterFilterStatus kds
	inner join KitchenDisplay kd on kd.Id = kds.KitchenDisplayId and kd.DeletionDate is null
	inner join KitchenDisplaySaleCenter kdsc on kdsc.KitchenDisplayId = kd.Id 
	inner join SaleCenterWorkplaces sw on sw.SaleCenterId = kdsc.SaleCenterId
where
	sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Ids come from two sources: the workplace's default template and templates of kitchen
			/// printers on live Pos of the workplace. The RIGHT join lets printers drive the rows,
			/// and the kpt.DeletionDate test then drops printers with no template. The outer
			/// DeletionDate test also removes a deleted default template.
			/// </summary>
			public static string KitchenPrintTemplate(int workplaceId) {
				return @"SELECT * FROM KitchenPrintTemplate where Id IN (
-- Plantilla por defecto del workplace
select KitchenPrintTemplateId from Workplace where Id = {0}
union
-- Plantillas asignadas a impresoras de cocina de los TPVs del workplace
select distinct kpt.Id as Id from KitchenPrintTemplate kpt
	  RIGHT join KitchenPrinter kp ON kp.KitchenPrintTemplateId = kpt.Id
	  inner join Pos p on p.Id = kp.PosId
	  inner join PosGroup pg on pg.Id = p.GroupId
where pg.WorkplaceId = {0} and kpt.DeletionDate is null and p.DeletionDate is null
) and DeletionDate is null
".F(workplaceId);
			}

			/// <summary>
			/// Major groups used by at least one family assigned to the workplace, skipping deleted
			/// major groups. The family's own DeletionDate is not checked here.
			/// </summary>
			public static string MajorGroup(int workplaceId) {
				return @"select distinct m.*
from
	MajorGroup m
	inner join Family f on m.Id = f.MajorGroupId 
	inner join FamilyWorkplaces fw on f.Id = fw.FamilyId and fw.WorkplaceId = {0}
where 
	m.DeletionDate is null".F(workplaceId);
			}

			/// <summary>
			/// The inner query applies the CouponSettings reach rule to collect map ids. The outer
			/// query then returns each map once by id, so no distinct over the map columns is
			/// needed.
			/// </summary>
			public static string Maps(int workplaceId) {
				return @"
-- No puedo usar un distinct sobre una columna text, así que necesito dar un poco más de vuelta
select map.*
from Map map
where map.Id in (
	select m.Id
	from
		Map m
		left join MapPosGroups mpg
			on mpg.MapId = m.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (mpg.PosGroupId = pg.Id or m.ValidForAllPosGroups = 1)
	where
		pg.WorkplaceId = {0})".F(workplaceId);
			}

			/// <summary>
			/// Map links whose group is a live group of the workplace. The map's own DeletionDate
			/// is not tested.
			/// </summary>
			public static string MapPosGroups(int workplaceId) {
				return @"select distinct mpg.*
from
	MapPosGroups mpg
	inner join PosGroup pg on mpg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Named discounts reached with the CouponSettings rule. The discount's own
			/// DeletionDate is not part of the filter.
			/// </summary>
			public static string NamedDiscount(int workplaceId) {
				return @"select distinct nd.*
from
	NamedDiscount nd
	left join NamedDiscountPosGroups ndpg
		on ndpg.NamedDiscountId = nd.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (ndpg.PosGroupId = pg.Id or nd.ValidForAllPosGroups = 1)
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Named-discount links whose group is a live group of the workplace.
			/// </summary>
			public static string NamedDiscountPosGroups(int workplaceId) {
				return @"select distinct ndpg.*
from
	NamedDiscountPosGroups ndpg
	inner join PosGroup pg on ndpg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Live offers reached with the CouponSettings rule. The strategy, customer-offer and
			/// fixed-price queries repeat this reach, so their rows follow the offers exported
			/// here.
			/// </summary>
			public static string Offers(int workplaceId) {
				return @"
select distinct o.*
from
	Offer o
	left join OfferPosGroups opg
		on opg.OfferId = o.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// The WHERE test on pg.WorkplaceId turns the left join into a requirement: the link's
			/// group must be live and belong to the workplace, and the offer must be live.
			/// </summary>
			public static string OffersPosGroups(int workplaceId) {
				return @"
select distinct opg.*
from
	OfferPosGroups opg
	inner join Offer o on opg.OfferId = o.Id and o.DeletionDate is null
	left join PosGroup pg
		on opg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// StrategyType selects which strategy table StrategyId points into. Here only
			/// 'Discount' offers join DiscountStrategy, and the offer must pass the Offers reach
			/// rule.
			/// </summary>
			public static string DiscountStrategy(int workplaceId) {
				return @"select distinct ds.*
from
	Offer o
	inner join DiscountStrategy ds
		on o.StrategyId = ds.Id and o.StrategyType = 'Discount'
	left join OfferPosGroups opg
		on opg.OfferId = o.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Discount sale-format rows of reachable discount offers, limited to sale formats
			/// listed in ProductWorkplaces for this workplace.
			/// </summary>
			public static string DiscountStrategySaleFormat(int workplaceId) {
				return @"
select distinct dssf.*
from
	Offer o
	inner join DiscountStrategy ds on o.StrategyId = ds.Id and o.StrategyType = 'Discount'
	inner join DiscountStrategySaleFormat dssf on ds.Id = dssf.DiscountStrategyId
	inner join ProductWorkplaces pw on dssf.SaleFormatId = pw.SaleFormatId and pw.WorkplaceId = {0}
	left join OfferPosGroups opg on opg.OfferId = o.Id
	left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Pack strategies of live 'Pack' offers, with the same reach rule as Offers.
			/// </summary>
			public static string PackStrategy(int workplaceId) {
				return @"
select distinct ps.*
from
	Offer o
	inner join PackStrategy ps on o.StrategyId = ps.Id and o.StrategyType = 'Pack'
	left join OfferPosGroups opg on opg.OfferId = o.Id
	left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Source sale formats of reachable pack offers, limited to sale formats the workplace
			/// sells through ProductWorkplaces.
			/// </summary>
			public static string PackStrategySourceSaleFormat(int workplaceId) {
				return @"
select distinct psssf.*
from
	Offer o
	inner join PackStrategy ps on o.StrategyId = ps.Id and o.StrategyType = 'Pack'
	inner join PackStrategySourceSaleFormat psssf on psssf.PackStrategyId = ps.Id
	inner join ProductWorkplaces pw on pw.SaleFormatId = psssf.SaleFormatId and pw.WorkplaceId = {0}
	left join OfferPosGroups opg on opg.OfferId = o.Id
	left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Target sale formats, filtered exactly like PackStrategySourceSaleFormat.
			/// </summary>
			public static string PackStrategyTargetSaleFormat(int workplaceId) {
				return @"
select distinct pstsf.*
from
	Offer o
	inner join PackStrategy ps on o.StrategyId = ps.Id and o.StrategyType = 'Pack'
	inner join PackStrategyTargetSaleFormat pstsf on pstsf.PackStrategyId = ps.Id
	inner join ProductWorkplaces pw on pw.SaleFormatId = pstsf.SaleFormatId and pw.WorkplaceId = {0}
	left join OfferPosGroups opg on opg.OfferId = o.Id
	left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Fixed-price strategies of live 'FixedPrice' offers, with the same reach rule as
			/// Offers.
			/// </summary>
			public static string FixedPriceStrategy(int workplaceId) {
				return @"select distinct fp.*
from
	Offer o
	inner join FixedPriceStrategy fp on o.StrategyId = fp.Id and o.StrategyType = 'FixedPrice'
	left join OfferPosGroups opg on opg.OfferId = o.Id
	left join PosGroup pg on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Uses two independent reach checks. The offer must reach a live workplace group
			/// through pg, and the price list must be live and reach a live workplace group through
			/// pg2. A deleted price list leaves pl and pg2 null, so the WHERE drops that row.
			/// </summary>
			public static string FixedPricesByPriceList(int workplaceId) {
				return @"
select distinct fpbpl.*
from
	Offer o
	-- Compruebo que sea una oferta que tengo que bajarme
	left join OfferPosGroups opg
		on opg.OfferId = o.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
	inner join FixedPriceStrategy fp
		on o.StrategyId = fp.Id and o.StrategyType = 'FixedPrice'
	inner join FixedPricesByPriceList fpbpl 
		on fp.Id = fpbpl.FixedPriceStrategyId
	-- Compruebo que sea una tarifa que está asociada al workplace
	left join PriceList pl 
		on fpbpl.PriceListId = pl.Id and pl.DeletionDate is null
	left outer join PriceListPosGroups plpg 
		on plpg.PriceListId = pl.Id
	left outer join PosGroup pg2 
		on pg2.DeletionDate is null and (pg2.Id = plpg.PosGroupId or pl.ValidForAllPosGroups = 1)

where
	o.DeletionDate is null and pg.WorkplaceId = {0} and pg2.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Fixed-price sale formats of reachable fixed-price offers, limited to sale formats in
			/// the workplace's ProductWorkplaces rows.
			/// </summary>
			public static string FixedPriceStrategySaleFormat(int workplaceId) {
				return @"
select distinct fpssf.*
from
	Offer o
	left join OfferPosGroups opg
		on opg.OfferId = o.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (opg.PosGroupId = pg.Id or o.ValidForAllPosGroups = 1)
	inner join FixedPriceStrategy fp
		on o.StrategyId = fp.Id and o.StrategyType = 'FixedPrice'
	inner join FixedPriceStrategySaleFormat fpssf
		on fp.Id = fpssf.FixedPriceStrategyId
	inner join ProductWorkplaces pw
		on pw.SaleFormatId = fpssf.SaleFormatId and pw.WorkplaceId = {0}
where
	o.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Uses the CouponSettings reach rule, except that the payment method with Id 1 joins
			/// every live group, like a flagged row. It is therefore exported whenever it is live
			/// and the workplace has a live group.
			/// </summary>
			public static string PaymentMethod(int workplaceId) {
				return @"select distinct pm.*
from
	PaymentMethod pm
	left join PaymentMethodPosGroups pmpg
		on pmpg.PaymentMethodId = pm.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (pmpg.PosGroupId = pg.Id or pm.ValidForAllPosGroups = 1 or pm.Id = 1)
where
	pm.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Links whose payment method is live and whose group is a live group of the workplace.
			/// </summary>
			public static string PaymentMethodPosGroups(int workplaceId) {
				return @"select distinct pmpg.*
from
	PaymentMethodPosGroups pmpg
	inner join PaymentMethod pm on pmpg.PaymentMethodId = pm.Id and pm.DeletionDate is null
	inner join PosGroup pg on pg.DeletionDate is null and pmpg.PosGroupId = pg.Id
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Live Pos in groups of the workplace. The group's own DeletionDate is not tested.
			/// Ordering by MasterId puts Pos with a null MasterId first in SQL Server.
			/// </summary>
			public static string Pos(int workplaceId) {
				return @"select p.*
from
	Pos p
	inner join PosGroup pg on p.GroupId = pg.Id
where
	p.DeletionDate is null and pg.WorkplaceId = {0}
order by p.MasterId, p.Id".F(workplaceId);
			}

			/// <summary>
			/// Kitchen printers attached to a live Pos in a live group of the workplace.
			/// </summary>
			public static string KitchenPrinter(int workplaceId) {
				return @"select distinct kp.*
from
	KitchenPrinter kp
	inner join Pos p on p.Id = kp.PosId and p.DeletionDate is null
	inner join PosGroup pg on p.GroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Printer-to-sale-center links of printers reached as in KitchenPrinter. The sale
			/// center itself is not checked against the workplace.
			/// </summary>
			public static string KitchenPrinterSaleCenter(int workplaceId) {
				return @"select distinct kpsc.*
from
	KitchenPrinterSaleCenter kpsc
	inner join KitchenPrinter kp on kp.Id = kpsc.KitchenPrinterId
	inner join Pos p on p.Id = kp.PosId and p.DeletionDate is null
	inner join PosGroup pg on p.GroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Two conditions must both hold. The preparation type must be used by some
			/// ProductWorkplaces row of the workplace, and the printer must belong to a live Pos of
			/// the workplace. Distinct collapses the repeats from several products sharing one
			/// type.
			/// </summary>
			public static string KitchenPrinterPreparationType(int workplaceId) {
				return @"select distinct pt.*
from 
	KitchenPrinterPreparationType pt
	inner join ProductWorkplaces pw on pw.PreparationTypeId = pt.PreparationTypeId
	inner join KitchenPrinter kp on kp.Id = pt.KitchenPrinterId
	inner join Pos p on p.Id = kp.PosId and p.DeletionDate is null
	inner join PosGroup pg on p.GroupId = pg.Id and pg.DeletionDate is null
where
	pw.WorkplaceId = {0} and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Same filter as KitchenPrinterPreparationType, applied to the additional printer
			/// table.
			/// </summary>
			public static string AdditionalKitchenPrinterPreparationType(int workplaceId) {
				return @"select distinct pt.*
from 
	AdditionalKitchenPrinterPreparationType pt
	inner join ProductWorkplaces pw on pw.PreparationTypeId = pt.PreparationTypeId
	inner join KitchenPrinter kp on kp.Id = pt.KitchenPrinterId
	inner join Pos p on p.Id = kp.PosId and p.DeletionDate is null
	inner join PosGroup pg on p.GroupId = pg.Id and pg.DeletionDate is null
where
	pw.WorkplaceId = {0} and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Live groups of the workplace. Many other queries re-derive this same set through
			/// their joins.
			/// </summary>
			public static string PosGroups(int workplaceId) {
				return @"
select distinct pg.* 
from PosGroup pg 
where pg.WorkplaceId = {0} and pg.DeletionDate is null".F(workplaceId);
			}

			/// <summary>
			/// Notes are reached three ways: through a group row pointing at a family of the
			/// workplace, through one pointing at a category of the workplace, or by being flagged
			/// valid for all groups. The WHERE tests on fw or cw drop notes whose left join found
			/// no match.
			/// </summary>
			public static string PredefinedNotes(int workplaceId) {
				return @"
select * from PredefinedNote
where Id in (
	select pn.Id
	from
		PredefinedNote pn 
		left join PredefinedNotesGroups png 
			on png.PredefinedNoteId = pn.Id 
		left join FamilyWorkplaces fw
			on png.ProductGroupId = fw.FamilyId and png.ProductGroupType = 'Family'
	where
		fw.WorkplaceId = {0} and pn.DeletionDate is null

	union

	select pn.Id
	from
		PredefinedNote pn 
		left join PredefinedNotesGroups png 
			on png.PredefinedNoteId = pn.Id 
		left join CategoryWorkplaces cw
			on png.ProductGroupId = cw.CategoryId and png.ProductGroupType = 'Category'
	where
		cw.WorkplaceId = {0} and pn.DeletionDate is null

	union

	select pn.Id
	from PredefinedNote pn
	where pn.DeletionDate is null and pn.ValidForAllGroups = 1

)".F(workplaceId);
			}

			/// <summary>
			/// The IN list repeats the note reach of PredefinedNotes. The second condition then
			/// keeps only group rows pointing at a category or family of this workplace, since SQL
			/// AND binds tighter than OR. A note valid for all groups therefore still exports only
			/// its group rows for the workplace's own families and categories.
			/// </summary>
			public static string PredefinedNotesGroups(int workplaceId) {
				return @"
select * from PredefinedNotesGroups
where PredefinedNoteId in (
	select distinct png.PredefinedNoteId
	from
		PredefinedNotesGroups png 
		inner join PredefinedNote pn on pn.Id = png.PredefinedNoteId and pn.DeletionDate is null
		left join FamilyWorkplaces fw
			on png.ProductGroupId = fw.FamilyId and png.ProductGroupType = 'Family'
	where
		fw.WorkplaceId = {0}

	union

	select distinct png.PredefinedNoteId
	from
		PredefinedNotesGroups png 
		inner join PredefinedNote pn on pn.Id = png.PredefinedNoteId and pn.DeletionDate is null
		left join CategoryWorkplaces cw
			on png.ProductGroupId = cw.CategoryId and png.ProductGroupType = 'Category'
	where
		cw.WorkplaceId = {0}

	union

	select pn.Id
	from PredefinedNote pn
	where pn.DeletionDate is null and pn.ValidForAllGroups = 1

) and (
	ProductGroupType = 'Category' and ProductGroupId in (select CategoryId from CategoryWorkplaces where WorkplaceId = {0}) or 
	ProductGroupType = 'Family' and ProductGroupId in (select FamilyId from FamilyWorkplaces where WorkplaceId = {0})
)".F(workplaceId);
			}

			/// <summary>
			/// Live price lists reached with the CouponSettings rule.
			/// </summary>
			public static string PriceLists(int workplaceId) {
				return @"select distinct pl.*
from
	PriceList pl
	left join PriceListPosGroups plpg
		on plpg.PriceListId = pl.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (plpg.PosGroupId = pg.Id or pl.ValidForAllPosGroups = 1)
where
	pl.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Price-list links where the list and the group are live and the group belongs to the
			/// workplace.
			/// </summary>
			public static string PriceListPosGroups(int workplaceId) {
				return @"select distinct plpg.*
from
	PriceListPosGroups plpg
	inner join PriceList pl on plpg.PriceListId = pl.Id and pl.DeletionDate is null
	inner join PosGroup pg on plpg.PosGroupId = pg.Id and pg.DeletionDate is null
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Prices for sale formats the workplace sells, on live price lists that reach a live
			/// group of the workplace. A flagged list pairs with every link row and then with every
			/// live group, and distinct removes the resulting repeats.
			/// </summary>
			public static string SaleFormatPrice(int workplaceId) {
				return @"select distinct sfp.*
from
	SaleFormatPrice sfp
	inner join ProductWorkplaces pw on pw.SaleFormatId = sfp.SaleFormatId and pw.WorkplaceId = {0}
	inner join PriceList pl on pl.Id = sfp.PriceListId and pl.DeletionDate is null
	left outer join PriceListPosGroups plpg on sfp.PriceListId = plpg.PriceListId or pl.ValidForAllPosGroups = 1
	left outer join PosGroup pg on pg.DeletionDate is null and (plpg.PosGroupId = pg.Id or ValidForAllPosGroups = 1)
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// A schedule needs two checks to pass: its price list must reach a live workplace
			/// group through pg1, and its sale center must reach one through pg2. The two groups
			/// may differ.
			/// </summary>
			public static string PriceListSchedule(int workplaceId) {
				return @"select distinct plsch.*
from
	PriceListSchedule plsch
	inner join PriceList pl 
		on pl.Id = plsch.PriceListId and pl.DeletionDate is null
	inner join SaleCenter sc
		on sc.Id = plsch.SaleCenterId and sc.DeletionDate is null
	left join PriceListPosGroups plpg
		on plpg.PriceListId = pl.Id
	left join PosGroup pg1
		on pg1.DeletionDate is null and (plpg.PosGroupId = pg1.Id or pl.ValidForAllPosGroups = 1)
	left join SaleCenterPosGroups scpg
		on scpg.SaleCenterId = sc.Id
	left join PosGroup pg2
		on pg2.DeletionDate is null and (scpg.PosGroupId = pg2.Id or sc.ValidForAllPosGroups = 1)
where
	pg1.WorkplaceId = {0} and pg2.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// The first branch joins each live Pos to every template and keeps templates whose id
			/// matches one of that Pos's four template columns or the workplace's SmartMenu
			/// download template. The second branch adds templates listed in
			/// WorkplaceAdditionalPrintTemplates. Both branches skip deleted templates.
			/// </summary>
			public static string PrintTemplate(int workplaceId) {
				return @"

select pt.* 
from PrintTemplate pt 
where pt.Id in (
	select distinct pt.Id
	from
		PrintTemplate pt
		inner join Pos pos 
			on pos.DeletionDate is null
		inner join PosGroup pg 
			on pos.GroupId = pg.Id and pg.DeletionDate is null
		inner join Workplace w on w.Id = pg.WorkplaceId
	where 
		pt.DeletionDate is null
		and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId, w.SmartMenuDownloadTemplateId)
		and pg.WorkplaceId = {0}

	union

	-- Plantillas adicionales
	select distinct pt.Id
	from
		PrintTemplate pt
		inner join WorkplaceAdditionalPrintTemplates ad on ad.TemplateId = pt.Id
	where 
		pt.DeletionDate is null
		and ad.WorkplaceId = {0}
)".F(workplaceId);
			}

			/// <summary>
			/// ESC/POS rows whose template is used by a live Pos of the workplace or listed as an
			/// additional workplace template. Unlike PrintTemplate, the SmartMenu download template
			/// is not part of the Pos branch.
			/// </summary>
			public static string EscPosTemplate(int workplaceId) {
				return @"

select esc.*
from EscPosTemplate esc 
where esc.PrintTemplateId in (
	select distinct esc.PrintTemplateId
	from
		EscPosTemplate esc
		inner join PrintTemplate pt 
			on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
		inner join Pos pos 
			on pos.DeletionDate is null and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId)
		inner join PosGroup pg 
			on pg.DeletionDate is null and pos.GroupId = pg.Id
	where 
		pg.WorkplaceId = {0}

	union

	-- Plantillas adicionales
	select distinct esc.PrintTemplateId
	from
		EscPosTemplate esc
		inner join PrintTemplate pt 
			on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
		inner join WorkplaceAdditionalPrintTemplates ad 
			on ad.TemplateId = pt.Id
	where 
		ad.WorkplaceId = {0}

)".F(workplaceId);
			}

			/// <summary>
			/// Coupon templates used by live coupon settings that reach a live group of the
			/// workplace, skipping deleted templates.
			/// </summary>
			public static string CouponPrintTemplate(int workplaceId) {
				return @"select distinct cpt.* 
from 
	CouponPrintTemplate cpt
	inner join CouponSettings cs on cpt.Id = cs.PrintTemplateId and cs.DeletionDate is null
	left join CouponSettingsPosGroups cspg on cspg.CouponSettingsId = cs.Id
	left join PosGroup pg on pg.DeletionDate is null and (cspg.PosGroupId = pg.Id or cs.ValidForAllPosGroups = 1)
where
	cpt.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// The inner union gathers RDL rows for templates used by the workplace's Pos, its
			/// SmartMenu download template, or its additional templates. row_number keeps one row
			/// per PrintTemplateId, but only that id set is used. The outer SELECT then returns
			/// every RdlTemplate row with those ids, each exactly once.
			/// </summary>
			public static string RdlTemplate(int workplaceId) {
				return @"
select rdl.*
from RdlTemplate rdl
where rdl.PrintTemplateId in (
	select result.PrintTemplateId
	from (
		select x.*, row_number() over (partition by x.PrintTemplateId order by x.PrintTemplateId) as rowNumber
		from (
			select rdl.*
			from
				RdlTemplate rdl
				inner join PrintTemplate pt 
					on rdl.PrintTemplateId = pt.Id and pt.DeletionDate is null
				inner join Pos pos 
					on pos.DeletionDate is null
				inner join PosGroup pg on pg.DeletionDate is null and pos.GroupId = pg.Id
				inner join Workplace w on w.Id = pg.WorkplaceId
			where 
				pg.WorkplaceId = {0} and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId, w.SmartMenuDownloadTemplateId)

			union

			select rdl.*
			from
				RdlTemplate rdl
				inner join PrintTemplate pt 
					on rdl.PrintTemplateId = pt.Id and pt.DeletionDate is null
				inner join WorkplaceAdditionalPrintTemplates ad 
						on ad.TemplateId = pt.Id
			where 
				ad.WorkplaceId = {0}
		) x
	) result
	where 
		result.rowNumber = 1
)".F(workplaceId);
			}

			/// <summary>
			/// An element is kept if it is a header or footer of an ESC/POS template used by a live
			/// Pos, belongs to a coupon template reached as in CouponPrintTemplate, or is a header
			/// or footer of an additional workplace template. The three OR branches mirror the
			/// EscPosTemplate and CouponPrintTemplate queries.
			/// </summary>
			public static string EscPosTemplateElement(int workplaceId) {
				return @"
select ete.*
from EscPosTemplateElement ete
where 
	-- Plantillas de tickets
	ete.Id in (
		select escte.id
		from
			EscPosTemplateElement escte
			inner join EscPosTemplate esc 
				on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId) 
			inner join PrintTemplate pt 
				on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join Pos pos 
				on pos.DeletionDate is null and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId)
			inner join PosGroup pg 
				on pg.DeletionDate is null and pos.GroupId = pg.Id
		where 
			pg.WorkplaceId = {0}
	)
	-- Plantillas de entradas
	or ete.Id in (
		select escte.id
		from
			EscPosTemplateElement escte
			inner join CouponPrintTemplate cpt on escte.CouponPrintTemplateId = cpt.Id and cpt.DeletionDate is null
			inner join CouponSettings cs on cpt.Id = cs.PrintTemplateId and cs.DeletionDate is null
			left join CouponSettingsPosGroups cspg on cspg.CouponSettingsId = cs.Id
			left join PosGroup pg on pg.DeletionDate is null and (cspg.PosGroupId = pg.Id or cs.ValidForAllPosGroups = 1)
		where
			cpt.DeletionDate is null and pg.WorkplaceId = {0}
	)
	-- Plantillas adicionales
	or ete.Id in (
		select escte.id
		from
			EscPosTemplateElement escte
			inner join EscPosTemplate esc 
				on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId) 
			inner join PrintTemplate pt 
				on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join WorkplaceAdditionalPrintTemplates ad 
				on ad.TemplateId = pt.Id
		where 
			ad.WorkplaceId = {0}
	)
".F(workplaceId);
			}

			/// <summary>
			/// Text elements are keyed by the same id as their EscPosTemplateElement row, and the
			/// three branches repeat the EscPosTemplateElement reach. Text rows therefore match the
			/// elements exported there.
			/// </summary>
			public static string TextElement(int workplaceId) {
				return @"
select distinct teEl.*
from
	TextElement teEl
where
	-- Plantillas de ticket
	teEl.Id in (
		select te.Id
		from TextElement te
			inner join EscPosTemplateElement escte on escte.Id = te.Id
			inner join EscPosTemplate esc on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId)
			inner join PrintTemplate pt on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join Pos pos on pos.DeletionDate is null and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId)
			inner join PosGroup pg on pg.DeletionDate is null and pos.GroupId = pg.Id
		where 
			pg.WorkplaceId = {0}
	)
	-- Plantillas de entradas
	or teEl.id in (
		select te.Id
		from
			TextElement te
			inner join EscPosTemplateElement escte on escte.Id = te.Id
			inner join CouponPrintTemplate cpt on escte.CouponPrintTemplateId = cpt.Id and cpt.DeletionDate is null
			inner join CouponSettings cs on cpt.Id = cs.PrintTemplateId and cs.DeletionDate is null
			left join CouponSettingsPosGroups cspg on cspg.CouponSettingsId = cs.Id
			left join PosGroup pg on pg.DeletionDate is null and (cspg.PosGroupId = pg.Id or cs.ValidForAllPosGroups = 1)
		where 
			pg.WorkplaceId = {0}
	)
	or teEl.Id in (
		select te.Id
		from TextElement te
			inner join EscPosTemplateElement escte on escte.Id = te.Id
			inner join EscPosTemplate esc on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId)
			inner join PrintTemplate pt on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join WorkplaceAdditionalPrintTemplates ad on ad.TemplateId = pt.Id
		where 
			ad.WorkplaceId = {0}
)
".F(workplaceId);
			}

			/// <summary>
			/// Same shared id and three-branch reach as TextElement, applied to image elements.
			/// </summary>
			public static string ImageElement(int workplaceId) {
				return @"
select imEl.*
from
	ImageElement imEl
where
	-- Plantillas de tickets
	imEl.Id in (
		select im.id 
		from 		
			ImageElement im inner join EscPosTemplateElement escte on escte.Id = im.Id
			inner join EscPosTemplate esc on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId)
			inner join PrintTemplate pt on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join Pos pos on pos.DeletionDate is null and pt.Id in (pos.TicketPrintTemplateId, pos.BasicInvoicePrintTemplateId, pos.StandardInvoicePrintTemplateId, pos.DeliveryNotePrintTemplateId)
			inner join PosGroup pg on pg.DeletionDate is null and pos.GroupId = pg.Id
		where 
			pg.WorkplaceId = {0}
		)
	-- Plantillas de entradas
	or imEl.Id in (
		select im.id
		from
			ImageElement im
			inner join EscPosTemplateElement escte on escte.Id = im.Id
			inner join CouponPrintTemplate cpt on escte.CouponPrintTemplateId = cpt.Id and cpt.DeletionDate is null
			inner join CouponSettings cs on cpt.Id = cs.PrintTemplateId and cs.DeletionDate is null
			left join CouponSettingsPosGroups cspg on cspg.CouponSettingsId = cs.Id
			left join PosGroup pg on pg.DeletionDate is null and (cspg.PosGroupId = pg.Id or cs.ValidForAllPosGroups = 1)
		where 
			pg.WorkplaceId = {0}
	)
	-- Plantillas adicionales
	or imEl.Id in (
		select im.id 
		from 		
			ImageElement im inner join EscPosTemplateElement escte on escte.Id = im.Id
			inner join EscPosTemplate esc on (esc.PrintTemplateId = escte.TemplateHeaderId or esc.PrintTemplateId = escte.TemplateFooterId)
			inner join PrintTemplate pt on esc.PrintTemplateId = pt.Id and pt.DeletionDate is null
			inner join WorkplaceAdditionalPrintTemplates ad on ad.TemplateId = pt.Id
		where 
			ad.WorkplaceId = {0}
	)
".F(workplaceId);
			}

			/// <summary>
			/// Additional template links of the workplace whose template is not deleted.
			/// </summary>
			public static string WorkplaceAdditionalPrintTemplates(int workplaceId) {
				return @"
select ad.* 
from WorkplaceAdditionalPrintTemplates ad 
	inner join PrintTemplate pt on pt.Id = ad.TemplateId 
where 
	ad.WorkplaceId = {0} and pt.DeletionDate is null".F(workplaceId);
			}

			/// <summary>
			/// Products with any ProductWorkplaces row for the workplace, each returned once
			/// through the IN subquery. Products with a null StockProductId sort first in SQL
			/// Server.
			/// </summary>
			public static string Product(int workplaceId) {
				return @"
select * from Product
where Id in (
	select distinct p.Id
	from Product p 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on p.Id = pw.ProductId
	where
		pw.WorkplaceId = {0}

)
order by StockProductId, Id".F(workplaceId);
			}

			/// <summary>
			/// Sizes of the products the Product query returns, using the same ProductWorkplaces
			/// subquery.
			/// </summary>
			public static string ProductSize(int workplaceId) {
				return @"
select * from ProductSize
where ProductId in (
	select distinct p.Id
	from Product p 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on p.Id = pw.ProductId
	where
		pw.WorkplaceId = {0}

)".F(workplaceId);
			}

			/// <summary>
			/// Colors of the products the Product query returns, using the same ProductWorkplaces
			/// subquery.
			/// </summary>
			public static string ProductColor(int workplaceId) {
				return @"
select * from ProductColor
where ProductId in (
	select distinct p.Id
	from Product p 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on p.Id = pw.ProductId
	where
		pw.WorkplaceId = {0}

)".F(workplaceId);
			}

			/// <summary>
			/// Barcodes of products with a ProductWorkplaces row for the workplace. Distinct
			/// collapses repeats from several ProductWorkplaces rows of one product.
			/// </summary>
			public static string ProductBarcode(int workplaceId) {
				return @"select distinct pb.*
	from ProductBarcode pb 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on pb.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Product-category rows need both sides to belong to the workplace: the product
			/// through ProductWorkplaces and the category through CategoryWorkplaces.
			/// </summary>
			public static string ProductCategory(int workplaceId) {
				return @"select distinct pc.*
	from ProductCategory pc 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on pc.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0} 
		and pc.CategoryId in (select cw.CategoryId from CategoryWorkplaces cw where cw.WorkplaceId = {0})".F(workplaceId);
			}

			/// <summary>
			/// Allergen links of products that have a ProductWorkplaces row for the workplace.
			/// </summary>
			public static string ProductAllergen(int workplaceId) {
				return @"select distinct pa.*
	from ProductAllergen pa 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on pa.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Recipe rows of products that have a ProductWorkplaces row for the workplace.
			/// </summary>
			public static string ProductRecipe(int workplaceId) {
				return @"select distinct pr.*
	from ProductRecipe pr 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on pr.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}


			/// <summary>
			/// Tag links of products that have a ProductWorkplaces row for the workplace.
			/// </summary>
			public static string ProductTags(int workplaceId) {
				return @"select distinct pt.*
	from ProductTags pt 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on pt.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Sale formats named by a ProductWorkplaces row of the workplace. The same join
			/// decides which sale formats AddinRole and the offer queries accept.
			/// </summary>
			public static string SaleFormat(int workplaceId) {
				return @"select distinct s.*
	from SaleFormat s 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on s.Id = pw.SaleFormatId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Addin roles whose owning sale format is sold in the workplace.
			/// </summary>
			public static string AddinRole(int workplaceId) {
				return @"select distinct ar.*
	from AddinRole ar 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on ar.SaleFormatId = pw.SaleFormatId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// A role-addin row is kept when its role's sale format and its addin's sale format are
			/// both in ProductWorkplaces for the workplace. The first statement collects the role
			/// ids and the second filters on them.
			/// </summary>
			public static string AddinRoleAddin(int workplaceId) {
				return @"
-- Materializar esta tabla hace que la consulta vuele. Sin ella, a veces
-- el planificador de consultas de sql se pierde y pasa de 0s a 40s 

declare @AddinRoleId as table (id int not null)

insert into @AddinRoleId
select distinct ar.Id
from AddinRole ar 
	-- ProductWorkplaces ya me asegura que el producto no esté borrado
	inner join ProductWorkplaces pw on ar.SaleFormatId = pw.SaleFormatId
where
	pw.WorkplaceId = {0}


select distinct ara.*
	from AddinRoleAddin ara 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on ara.AddinId = pw.SaleFormatId
	where
		pw.WorkplaceId = {0} and ara.AddinRoleId in (select Id from @AddinRoleId) 
".F(workplaceId);
			}

			/// <summary>
			/// Menu groups of products that have a ProductWorkplaces row for the workplace.
			/// </summary>
			public static string MenuGroup(int workplaceId) {
				return @"select distinct mg.*
	from MenuGroup mg 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on mg.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Storage options need their product to be in the workplace and their warehouse to
			/// pass the Warehouse query's reach rule, so no option points at an unexported
			/// warehouse.
			/// </summary>
			public static string StorageOptions(int workplaceId) {
				return @"select distinct so.*
	from StorageOptions so 
		-- ProductWorkplaces ya me asegura que el producto no esté borrado
		inner join ProductWorkplaces pw on so.ProductId = pw.ProductId
	where
		pw.WorkplaceId = {0} and so.WarehouseId in (
			select w.Id
			from
				Warehouse w 
				left join WarehousePosGroups wpg 
					on wpg.WarehouseId = w.Id
				left join PosGroup pg
					on pg.DeletionDate is null and (wpg.PosGroupId = pg.Id or w.ValidForAllPosGroups = 1)
			where
				w.DeletionDate is null and pg.WorkplaceId = {0})".F(workplaceId);
			}

			/// <summary>
			/// Builds a query of string literals instead of reading a table. Module names come from
			/// the settings, not from the workplace id.
			/// </summary>
			public static string RequiredModules(ServerSettings settings)
			{
				// Each module name becomes a one-row SELECT with single quotes doubled for T-SQL.
				// For example, the names A and B's give "select 'A' as Module" and "select 'B''s'
				// as Module".
				var modulesSql = 
					settings
						.GetEnabledModulesRequiredInClient()
						.Select(module => @"select '{0}' as Module".F(module?.Replace("'", "''")))
						.ToArray();

				// With no modules, a UNION of zero parts would be empty text. The fallback keeps a
				// Module column while 1 = 0 returns no rows.
				if (modulesSql.Length == 0) {
					return "select '' as Module where 1 = 0";
				} else {
					// Joins the parts into one statement. The two example names give "select 'A'
					// as Module union select 'B''s' as Module".
					return string.Join(" union ", modulesSql);
				}
			}



			/// <summary>
			/// Sale centers assigned to the workplace through SaleCenterWorkplaces, without a
			/// DeletionDate test.
			/// </summary>
			public static string SaleCenter(int workplaceId) {
				return @"
select distinct s.*
from SaleCenter s inner join SaleCenterWorkplaces sw on s.Id = sw.SaleCenterId 
where sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Sale-center links where the center and the group are live and the group belongs to
			/// the workplace.
			/// </summary>
			public static string SaleCenterPosGroups(int workplaceId) {
				return @"select distinct scpg.*
from
	SaleCenterPosGroups scpg
	inner join SaleCenter sc on scpg.SaleCenterId = sc.Id and sc.DeletionDate is null
	inner join PosGroup pg on pg.DeletionDate is null and scpg.PosGroupId = pg.Id
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Sale locations of every sale center assigned to the workplace.
			/// </summary>
			public static string SaleLocation(int workplaceId) {
				return @"
select distinct sl.*
from SaleLocation sl inner join SaleCenterWorkplaces sw on sl.SaleCenterId = sw.SaleCenterId 
where sw.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Live scale counters of the workplace. ScaleKey and ScaleSection reuse this set as
			/// their parent filter.
			/// </summary>
			public static string ScaleCounter(int workplaceId) {
				return @"
select distinct sc.* 
from ScaleCounter sc 
where sc.WorkplaceId = {0} and sc.DeletionDate is null".F(workplaceId);
			}

			/// <summary>
			/// Keys of the scale counters the ScaleCounter query returns.
			/// </summary>
			public static string ScaleKey(int workplaceId) {
				return @"
select distinct k.* 
from ScaleKey k 
where k.ScaleCounterId in (
	select distinct sc.Id 
	from ScaleCounter sc 
	where sc.WorkplaceId = {0} and sc.DeletionDate is null
)".F(workplaceId);
			}

			/// <summary>
			/// Sections of the scale counters the ScaleCounter query returns.
			/// </summary>
			public static string ScaleSection(int workplaceId) {
				return @"
select distinct s.* 
from ScaleSection s 
where s.ScaleCounterId in (
	select distinct sc.Id 
	from ScaleCounter sc 
	where sc.WorkplaceId = {0} and sc.DeletionDate is null
)".F(workplaceId);
			}

			/// <summary>
			/// A series is kept when any of the workplace's eighteen series columns points at it,
			/// when it is listed in WorkplaceAdditionalSeries, or when a live warehouse reaching a
			/// live workplace group uses it for purchase orders, incoming delivery notes or
			/// purchase invoices.
			/// </summary>
			public static string Serie(int workplaceId) {
				return @"select * from Serie s where exists (
select 1
from 
	Workplace w
where w.Id = {0} and
	(w.BasicInvoiceSerieId = s.Id or w.StandardInvoiceSerieId = s.Id or w.DeliveryNoteSerieId = s.Id or w.StandardRefundSerieId = s.Id or 
	w.BasicRefundSerieId = s.Id or w.SalesOrderSerieId = s.Id or w.TrainingBasicInvoiceSerieId = s.Id or w.TrainingStandardInvoiceSerieId = s.Id or 
	w.TrainingDeliveryNoteSerieId = s.Id or w.TrainingStandardRefundSerieId = s.Id or w.TrainingBasicRefundSerieId = s.Id or 
	w.TrainingSalesOrderSerieId = s.Id or w.WebBasicInvoiceSerieId = s.Id or w.WebStandardInvoiceSerieId = s.Id or w.WebDeliveryNoteSerieId = s.Id or 
	w.WebStandardRefundSerieId = s.Id or w.WebBasicRefundSerieId = s.Id or w.WebSalesOrderSerieId = s.Id)
) 
or s.Id in (select SerieId from WorkplaceAdditionalSeries where WorkplaceId = {0})
-- Series de almacenes
or exists (

	select 1
	from
		Warehouse w 
		left join WarehousePosGroups wpg 
			on wpg.WarehouseId = w.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (wpg.PosGroupId = pg.Id or w.ValidForAllPosGroups = 1)
	where
		w.DeletionDate is null and pg.WorkplaceId = {0}
		and (w.PurchaseOrderSerieId = s.Id or w.IncomingDeliveryNoteSerieId = s.Id or w.PurchaseInvoiceSerieId = s.Id)
)


".F(workplaceId);
			}

			/// <summary>
			/// Rows are keyed directly by workplace id.
			/// </summary>
			public static string WorkplaceAdditionalSeries(int workplaceId) {
				return @"select * from WorkplaceAdditionalSeries where WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Rows are keyed directly by workplace id.
			/// </summary>
			public static string WorkplaceEmailSettings(int workplaceId) {
				return @"select * from WorkplaceEmailSettings where WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Collects the workplace's table-payment settings file and the cash-control and
			/// card-processor files of every Pos in its groups. UNION ALL may repeat ids, but the
			/// outer IN returns each file once. Pos deletion is not tested here.
			/// </summary>
			public static string SettingsFile(int workplaceId) {
				return @"
select *
from SettingsFile
where id in (
	select sf.Id
	from Workplace w
		inner join SettingsFile sf on w.TablePaymentSettingsFileId = sf.Id
	where w.Id = {0}
	union all
	select sf.Id
	from Pos p
		inner join PosGroup pg
			on p.GroupId = pg.Id
		inner join Workplace w
			on pg.WorkplaceId = w.Id
		inner join SettingsFile sf
			on p.CashControlSettingsFileId = sf.Id
			or p.CardProcessorSettingsFileId = sf.Id
	where w.Id = {0}
)
".F(workplaceId);
			}

			/// <summary>
			/// Takes the four order-settings ids stored on the workplace row. Null ids never match
			/// IN, so an unset kind adds nothing.
			/// </summary>
			public static string SmartMenuOrderSettings(int workplaceId) {
				return @"
select * from SmartMenuOrderSettings 
where Id in (
	select ScanAndPaySettingsId from Workplace where Id = {0}
	union
	select TakeAwaySettingsId from Workplace where Id = {0}
	union
	select DeliverySettingsId from Workplace where Id = {0}
	union
	select TableOrderSettingsId from Workplace where Id = {0}
)".F(workplaceId);
			}

			/// <summary>
			/// Delivery areas of the order settings that SmartMenuOrderSettings returns, using the
			/// same four-id subquery.
			/// </summary>
			public static string DeliveryArea(int workplaceId) {
				return @"
select * from DeliveryArea 
where SettingsId in (
	select Id from SmartMenuOrderSettings 
	where Id in (
		select ScanAndPaySettingsId from Workplace where Id = {0}
		union
		select TakeAwaySettingsId from Workplace where Id = {0}
		union
		select DeliverySettingsId from Workplace where Id = {0}
		union
		select TableOrderSettingsId from Workplace where Id = {0}
))".F(workplaceId);
			}

			/// <summary>
			/// Coordinates of the delivery areas the DeliveryArea query returns, nested one level
			/// deeper over the same four ids.
			/// </summary>
			public static string DeliveryAreaCoordinates(int workplaceId) {
				return @"
select * from DeliveryAreaCoordinates 
where DeliveryAreaId in (
	select Id from DeliveryArea
	where SettingsId in (
		select Id from SmartMenuOrderSettings 
		where Id in (
			select ScanAndPaySettingsId from Workplace where Id = {0}
			union
			select TakeAwaySettingsId from Workplace where Id = {0}
			union
			select DeliverySettingsId from Workplace where Id = {0}
			union
			select TableOrderSettingsId from Workplace where Id = {0}
)))".F(workplaceId);
			}

			/// <summary>
			/// Take-out services of the order settings that SmartMenuOrderSettings returns.
			/// </summary>
			public static string TakeOutSettingsService(int workplaceId) {
				return @"
select * from TakeOutSettingsService 
where SmartMenuOrderSettingsId in (
	select Id from SmartMenuOrderSettings 
	where Id in (
		select ScanAndPaySettingsId from Workplace where Id = {0}
		union
		select TakeAwaySettingsId from Workplace where Id = {0}
		union
		select DeliverySettingsId from Workplace where Id = {0}
		union
		select TableOrderSettingsId from Workplace where Id = {0}
))".F(workplaceId);
			}

			/// <summary>
			/// Only open close-outs of the workplace, meaning those with a null CloseDate.
			/// </summary>
			public static string SystemCloseOut(int workplaceId) {
				return @"
select * 
from SystemCloseOut 
where 
	workplaceId = {0} and CloseDate is null
".F(workplaceId);
			}

			/// <summary>
			/// Live users reached with the CouponSettings rule. The profile, permission and
			/// fingerprint queries repeat this reach so that their rows follow exported users.
			/// </summary>
			public static string User(int workplaceId) {
				return @"
					select distinct u.*
					from [User] u
						left outer join UserPosGroups upg on u.Id = upg.UserId
						left outer join PosGroup pg on pg.DeletionDate is null and (upg.PosGroupId = pg.Id or u.ValidForAllPosGroups = 1)
					where u.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Profiles in use by at least one live user reachable from the workplace. An unused
			/// profile is left out.
			/// </summary>
			public static string UserProfile(int workplaceId) {
				return @"
					select distinct up.*
					from UserProfile up
						inner join [User] u on up.Id = u.ProfileId and u.DeletionDate is null
						left outer join UserPosGroups upg on u.Id = upg.UserId
						left outer join PosGroup pg on pg.DeletionDate is null and (upg.PosGroupId = pg.Id or u.ValidForAllPosGroups = 1)
					where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Custom permissions of the profiles the UserProfile query returns, reached through
			/// the same users.
			/// </summary>
			public static string ProfileCustomPermission(int workplaceId) {
				return @"
					select distinct pcp.*
					from ProfileCustomPermission pcp
						inner join UserProfile up on pcp.ProfileId = up.Id
						inner join [User] u on up.Id = u.ProfileId and u.DeletionDate is null
						left outer join UserPosGroups upg on u.Id = upg.UserId
						left outer join PosGroup pg on pg.DeletionDate is null and (upg.PosGroupId = pg.Id or u.ValidForAllPosGroups = 1)
					where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Permissions of the profiles the UserProfile query returns, reached through the same
			/// users.
			/// </summary>
			public static string ProfilePermission(int workplaceId) {
				return @"
					select distinct pp.*
					from ProfilePermission pp
						inner join UserProfile up on pp.ProfileId = up.Id
						inner join [User] u on up.Id = u.ProfileId and u.DeletionDate is null
						left outer join UserPosGroups upg on u.Id = upg.UserId
						left outer join PosGroup pg on pg.DeletionDate is null and (upg.PosGroupId = pg.Id or u.ValidForAllPosGroups = 1)
					where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// User links where the user and the group are live and the group belongs to the
			/// workplace.
			/// </summary>
			public static string UserPosGroups(int workplaceId) {
				return @"
					select distinct upg.*
					from UserPosGroups upg
						inner join [User] u on upg.UserId = u.Id and u.DeletionDate is null
						inner join PosGroup pg on upg.PosGroupId = pg.Id and pg.DeletionDate is null
					where pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// IN compares a single value, so each UserId and Position pair is turned into one text
			/// key. For example, user 12 at position 3 becomes '12,3'. Rows are kept when that key
			/// belongs to a live user reachable from the workplace.
			/// </summary>
			public static string Fingerprint(int workplaceId) {
				return @"
					select *
					from 
						Fingerprint
					where 
						CONVERT(varchar(10), UserId) + ',' + CONVERT(varchar(10), Position) 
						in (
							select distinct CONVERT(varchar(10), uf.UserId) + ',' + CONVERT(varchar(10), uf.Position)
							from Fingerprint uf
								inner join [User] u on uf.UserId = u.Id and u.DeletionDate is null
								left outer join UserPosGroups upg on upg.UserId = u.Id
								left outer join PosGroup pg on pg.DeletionDate is null and (upg.PosGroupId = pg.Id or u.ValidForAllPosGroups = 1)
							where pg.WorkplaceId = {0}
						)".F(workplaceId);
			}

			/// <summary>
			/// Live warehouses reached with the CouponSettings rule. Serie and StorageOptions
			/// repeat this reach.
			/// </summary>
			public static string Warehouse(int workplaceId) {
				return @"select distinct w.*
from
	Warehouse w 
	left join WarehousePosGroups wpg 
		on wpg.WarehouseId = w.Id
	left join PosGroup pg
		on pg.DeletionDate is null and (wpg.PosGroupId = pg.Id or w.ValidForAllPosGroups = 1)
where
	w.DeletionDate is null and pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// The WHERE test on pg.WorkplaceId makes the left join act as a requirement: the
			/// link's group must be live and in the workplace, and the warehouse must be live.
			/// </summary>
			public static string WarehousePosGroups(int workplaceId) {
				return @"select distinct wpg.*
from
	WarehousePosGroups wpg
	inner join Warehouse w on wpg.WarehouseId = w.Id and w.DeletionDate is null
	left join PosGroup pg
		on pg.DeletionDate is null and wpg.PosGroupId = pg.Id
where
	pg.WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Link rows between the workplace and its accounts, keyed directly by workplace id.
			/// </summary>
			public static string WorkPlaceMyAgoraAccounts(int workplaceId)
			{
				return @"SELECT * FROM WorkplaceMyAgoraAccount WHERE WorkplaceId = {0}".F(workplaceId);
			  
			}

			/// <summary>
			/// Accounts linked to the workplace. The unqualified WorkplaceId is matched against the
			/// link table.
			/// </summary>
			public static string MyAgoraAccounts(int workplaceId)
			{
				return @"SELECT a.* FROM MyAgoraAccount a INNER JOIN WorkplaceMyAgoraAccount w ON a.Id = w.MyAgoraAccountId WHERE WorkplaceId = {0}".F(workplaceId);

			}

			/// <summary>
			/// The single workplace row, which several other queries read for their settings and
			/// template ids.
			/// </summary>
			public static string Workplace(int workplaceId) {
				return @"select * from Workplace where Id = {0}".F(workplaceId);
			}

			/// <summary>
			/// Rows are keyed directly by workplace id.
			/// </summary>
			public static string WorkplaceValue(int workplaceId) {
				return @"select * from WorkplaceValue where WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Rows are keyed directly by workplace id.
			/// </summary>
			public static string TicketBAIAdditionalEpigraph(int workplaceId) {
				return @"select * from TicketBAIAdditionalEpigraph where WorkplaceId = {0}".F(workplaceId);
			}

			/// <summary>
			/// Unions two sources: the settings row referenced by the workplace's SifSettingsId and
			/// settings referenced by VerifactuData rows of the workplace. The WHERE tests on w and
			/// v drop settings that neither source references.
			/// </summary>
			public static string WorkplaceSifSettings(int workplaceId) {				
				return @"select * from SifSettings where Id in (select sf.Id from SifSettings sf left join Workplace w on w.SifSettingsId = sf.Id where w.Id = {0} union select sf.Id from SifSettings sf left join VerifactuData v on sf.Id = v.SifSettingsId where v.WorkplaceId = {0})".F(workplaceId);
			}
		}
	}
}
