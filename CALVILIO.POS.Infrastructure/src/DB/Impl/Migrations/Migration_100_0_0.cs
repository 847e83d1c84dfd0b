/*
 * Migrates the POS database to a schema in which data belongs to a Workplace and many entities can
 * be limited to PosGroups. Settings are moved into Workplace rows, tickets and ticket lines get
 * GUID identities, and several tables get primary keys, unique constraints and new columns. The
 * migration framework first asks HasBeenApplied, which checks for a column that the first step of
 * Up creates. Up then runs each step in a fixed order against the same IDBContext, and later steps
 * rely on tables and columns that earlier steps create or remove.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_100_0_0 : Migration
	{
		/// <summary>
		/// Detection uses the Supplier.ValidForAllPosGroups column, which AddPosGroupsToSupplier
		/// adds as the very first step of Up, so the presence of that column is taken to mean the
		/// whole migration ran.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Supplier", "ValidForAllPosGroups");
		}

		/// <summary>
		/// The order matters. AddWorkplace must precede the steps that add WorkplaceId foreign keys
		/// and the WorkplaceValue key renames. AddWorkplaceToSystemCloseOut must precede the unique
		/// constraint over (Number, WorkplaceId). AddKitchenPrintTemplateName must precede the
		/// (DeletionDate, Name) unique constraint. AddOpenerPosToTicket must run before
		/// AddGlobalIds, because it joins on AuditEvent.TicketId, which AddGlobalIds removes.
		/// </summary>
		protected override void Up(IDBContext db)
		{
			AddPosGroupsToSupplier(db);
			AddPosGroupsToWarehouse(db);
			AddPosGroupsToUser(db);
			AddWebAdmin(db);
			AddWorkplace(db);
			AddWorkplaceToPosGroup(db);
			AddWorkplaceToSystemCloseOut(db);
			UpdateWarnLowStockAndCompactLinesOnSaleKey(db);
			AddKitchenPrintTemplateName(db);
			RemoveKitchenPrintTemplateFromPos(db);
			RemoveIdentityColumnFromCustomer(db);
			RemoveAllCustomerUniqueRestrictions(db);
			AddOpenerPosToTicket(db);
			AddPosGroupsToNamedDiscount(db);
			RemovePriceListDiscriminatorField(db);
			RemoveSaleCenterTicketTypeField(db);
			AddPosGroupsToOffer(db);
			AddPosGroupToPriceList(db);
			RemoveActionDisplayProfileNotNullConstraintFromPos(db);
			AddPrimaryKeyToProfilePermission(db);
			AddPrimaryKeyToStorageOptions(db);
			AddPrimaryKeyToPredefinedNotesGroups(db);
			AddPrimaryKeyToIndexItem(db);
			AddDeletionDateToPrintTemplate(db);
			AddDeletionDateToKitchenPrintTemplate(db);
			AddNotNullOfferStrategyColumns(db);
			AddConnectionTokebUniqueConstraintToWorkplace(db);
			AddUploadMessage(db);
			AddDiscardTicketNotification(db);
			AddGlobalIds(db);
			AddSystemCloseOutIdAndUniqueOverNumberAndWorkplace(db);
			AddLastRegisteredAuditEventTable(db);
			AddLastDiscardTicketNotificationTable(db);
			FixMenuCostPrice(db);
			RenameInvalidForeignKeyNames(db);
			AddOccupancyStats(db);
			AddContactToCompany(db);
			AddIndexToMovementTable(db);
			AddCategoryTags(db);
			AddCouponPrinterToPos(db);
		}

		/// <summary>
		/// The new column is nullable, and every existing Pos row starts with the value of its own
		/// BasicInvoicePrinterName.
		/// </summary>
		private void AddCouponPrinterToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "CouponPrinter", "nvarchar(80)");
			db.ExecuteNonQuery($"update Pos set CouponPrinter = BasicInvoicePrinterName");
		}

		/// <summary>
		/// The composite primary key lets a category carry many tags but never the same tag twice;
		/// a foreign key ties CategoryId to Category.
		/// </summary>
		private void AddCategoryTags(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table CategoryTags(
	CategoryId int NOT NULL,
	Tag nvarchar(120) NOT NULL,
	primary key(CategoryId, Tag)
)");
			db.AddForeignKey("FK_CategoryTags_CategoryId_Category", "CategoryTags", "CategoryId", "Category");
		}

		private void AddIndexToMovementTable(IDBContext db)
		{
			// The composite index serves lookups by SourceId alone or by SourceId together with
			// Type; Type is written as a quoted identifier.
			db.ExecuteNonQuery($"create index idx_movement_sourceId_type on Movement(SourceId, \"Type\")");
		}

		/// <summary>
		/// The column is added as nullable and then filled with an empty string, so existing
		/// companies hold '' instead of NULL while the column itself stays nullable.
		/// </summary>
		private void AddContactToCompany(IDBContext db)
		{
			db.AddNullColumn("Company", "Contact", "nvarchar(100)");
			db.ExecuteNonQuery($"update Company set Contact=''");
		}

		/// <summary>
		/// Holds at most one row per SaleCenterId through its primary key; no foreign key to
		/// SaleCenter is declared here.
		/// </summary>
		private void AddOccupancyStats(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table OccupancyStats(
	SaleCenterId int not null,
	Tickets int not null,
	Guests int not null,
	TotalLocations int not null,
	LocationsInUse int not null,
	PendingAmount decimal(12, 3) not null,
	primary key(SaleCenterId))");
		}

		/// <summary>
		/// Only lines with Type = 1 are changed, and their stored cost becomes a per-unit value
		/// rounded to 2 decimals: a cost of 9.00 with Quantity 3 becomes 3.00. A Quantity of 0
		/// yields 0 instead of dividing by zero. Running it again would divide again, so it relies
		/// on HasBeenApplied.
		/// </summary>
		private void FixMenuCostPrice(IDBContext db)
		{
			// update all menu prices for type menu lines
			db.ExecuteNonQuery($@"update TicketLine set ProductCostPrice = case Quantity when 0 then 0 else round(ProductCostPrice/Quantity, 2) end where Type = 1");			
		}

		/// <summary>
		/// Renames three existing constraints so they follow the FK_Table_Column_ReferencedTable
		/// naming used by the other foreign keys in this migration.
		/// </summary>
		private void RenameInvalidForeignKeyNames(IDBContext db)
		{			
			db.RenameConstraint("FK_MENU_GROUP_PRODUCT_ID_PRODUCT", "FK_MenuGroup_ProductId_Product");
			db.RenameConstraint("FK_MENU_GROUP_ITEMS_CATEGORY_ID_CATEGORY", "FK_MenuGroup_ItemsCategoryId_Category");
			db.RenameConstraint("FK_EscPosTemplate_TemplateFooterId_EscPosTemplateElement", "FK_EscPosTemplateElement_TemplateFooterId_EscPosTemplate");
		}

		/// <summary>
		/// Creates a single-column table and seeds it with exactly one row holding 0; the column is
		/// bigint.
		/// </summary>
		private void AddLastDiscardTicketNotificationTable(IDBContext db)
		{
			db.ExecuteNonQuery($"create table LastDiscardTicketNotification(Id bigint)");
			db.ExecuteNonQuery($"insert into LastDiscardTicketNotification(Id) values(0)");
		}

		/// <summary>
		/// Same pattern as LastDiscardTicketNotification, but the Id column is int.
		/// </summary>
		private void AddLastRegisteredAuditEventTable(IDBContext db)
		{
			db.ExecuteNonQuery($"create table LastRegisteredAuditEvent(Id int)");
			db.ExecuteNonQuery($"insert into LastRegisteredAuditEvent(Id) values(0)");
		}

		/// <summary>
		/// The current primary key is looked up by name, because its generated name is not known in
		/// advance, and dropped before the new identity column can become the key. SQL Server
		/// numbers existing rows through the identity. The unique constraint over (Number,
		/// WorkplaceId) then requires distinct Numbers among existing rows, since
		/// AddWorkplaceToSystemCloseOut gave every row WorkplaceId 1.
		/// </summary>
		private void AddSystemCloseOutIdAndUniqueOverNumberAndWorkplace(IDBContext db)
		{
			var systemCloseOutPrimaryKeyName = db.GetPrimaryKeyName("SystemCloseOut");
			db.DropConstraint("SystemCloseOut", systemCloseOutPrimaryKeyName);

			db.ExecuteNonQuery("alter table SystemCloseOut add Id int identity(1,1) constraint PK__SystemCl__3214EC07C7908B5B primary key(Id)");
			db.ExecuteNonQuery("alter table SystemCloseOut add constraint UQ_Number_Workplace UNIQUE(Number, WorkplaceId)");
		}

		/// <summary>
		/// Each GUID column is added NOT NULL with Guid.Empty as the fill value, then replaced by
		/// NEWID() per row before the UNIQUE constraint is added. Adding the constraint first would
		/// fail as soon as two rows shared Guid.Empty.
		/// </summary>
		private void AddGlobalIds(IDBContext db)
		{
			// Table Ticket
			db.AddNotNullColumn("Ticket", "GlobalId", "uniqueidentifier", Guid.Empty);
			db.ExecuteNonQuery("update Ticket set GlobalId = NEWID()");
			db.ExecuteNonQuery("alter table Ticket add constraint UQ_GlobalId UNIQUE(GlobalId)");

			// Table TicketLine
			db.AddNotNullColumn("TicketLine", "GlobalId", "uniqueidentifier", Guid.Empty);
			db.ExecuteNonQuery("update TicketLine set GlobalId = NEWID()");
			db.ExecuteNonQuery("alter table TicketLine add constraint UQ_TicketLineGlobalId UNIQUE(GlobalId)");

			// Table DisplayPreparationItem
			db.AddNotNullColumn("DisplayPreparationItem", "TicketLineGlobalId", "uniqueidentifier", Guid.Empty);
			// Copies each line's new GlobalId through the old integer key before that key is
			// dropped; items with no matching TicketLine keep Guid.Empty.
			db.ExecuteNonQuery("update DisplayPreparationItem set TicketLineGlobalId = l.GlobalId from TicketLine l inner join DisplayPreparationItem i on i.TicketLineId = l.Id");						
			db.RemoveColumn("DisplayPreparationItem", "TicketLineId");

			// Table AuditEvent
			db.AddNullColumn("AuditEvent", "TicketGlobalId", "uniqueidentifier");
			// TicketGlobalId is nullable, so audit events with no matching ticket stay NULL. The
			// index on TicketId is dropped before the column because SQL Server refuses to drop a
			// column that an index uses.
			db.ExecuteNonQuery("update AuditEvent set TicketGlobalId = t.GlobalId from Ticket t inner join AuditEvent a on a.TicketId = t.Id");
			db.ExecuteNonQuery("drop index AuditEvent.idx_auditevent_ticketid");
			db.RemoveColumn("AuditEvent", "TicketId");
			db.ExecuteNonQuery("create index idx_auditevent_ticketglobalid on auditevent(ticketglobalid)");
		}

		private void AddUploadMessage(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table UploadMessage(
	Id bigint identity(1, 1) not null,
	XmlContent text not null,
	[Type] nvarchar(120) not null,
	[Date] datetime not null
	primary key(Id))
");
		}

		private void AddDiscardTicketNotification(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table DiscardTicketNotification(
	Id bigint identity(1, 1) not null,
	[WorkplaceId] int not null,
	[TicketGlobalId] uniqueidentifier not null,
	[Date] datetime not null
	primary key(Id))
");
		}

		/// <summary>
		/// SQL Server treats NULLs as equal in a unique constraint, so only one workplace with a
		/// NULL DeletionDate can use a given ConnectionToken, while deleted workplaces may repeat
		/// it with distinct dates.
		/// </summary>
		private void AddConnectionTokebUniqueConstraintToWorkplace(IDBContext db)
		{
			db.ExecuteNonQuery("alter table Workplace add constraint UQ_ConnectionToken_DeletionDate UNIQUE(ConnectionToken, DeletionDate)");
		}

		private void AddNotNullOfferStrategyColumns(IDBContext db)
		{
			// Making StrategyType and StrategyId NOT NULL fails if any existing Offer row still
			// holds NULL in them.
			db.AlterColumnType("Offer", "StrategyType", "NVARCHAR(255) NOT NULL");
			db.AlterColumnType("Offer", "StrategyId", "INT NOT NULL");
		}

		private void AddDeletionDateToKitchenPrintTemplate(IDBContext db)
		{
			db.AddNullColumn("KitchenPrintTemplate", "DeletionDate", "DateTime");							
			// Depends on the Name column from AddKitchenPrintTemplateName. Because SQL Server
			// treats NULLs as equal here, names must be distinct among templates with a NULL
			// DeletionDate.
			db.ExecuteNonQuery($"alter table KitchenPrintTemplate add constraint UQ__KitchenP__09E411E3ECFD2AAB unique (DeletionDate, Name)");			
		}

		private void AddDeletionDateToPrintTemplate(IDBContext db)
		{
			// The column is added before the constraint swap because the new unique constraint
			// covers (DeletionDate, Name).
			db.AddNullColumn("PrintTemplate", "DeletionDate", "DateTime");			
			var uniqueKeyNames = db.GetUniqueKeys("PrintTemplate");
			// The assertion stops the migration unless PrintTemplate has exactly one unique
			// constraint, so the constraint that gets dropped is the only one the new constraint
			// can replace.
			Check.Assert(uniqueKeyNames.Length == 1, "Debería haber exactamente un UNIQUE sobre PrintTemplate");
			db.DropConstraint("PrintTemplate", uniqueKeyNames[0]);
			db.ExecuteNonQuery($"alter table PrintTemplate add constraint UQ__PrintTem__09E411E38688000A unique (DeletionDate, Name)");
		}

		private void RemoveActionDisplayProfileNotNullConstraintFromPos(IDBContext db)
		{
			// Redeclaring the type as plain int, with no NOT NULL, turns the column nullable.
			db.AlterColumnType("Pos", "ActionDisplayProfileId", "int");
		}

		private void AddPrimaryKeyToPredefinedNotesGroups(IDBContext db)
		{
			// Both columns are made NOT NULL first, because a primary key accepts only non-null
			// columns.
			db.AlterColumnType("PredefinedNotesGroups", "ProductGroupType", "nvarchar(255) not null");
			db.AlterColumnType("PredefinedNotesGroups", "ProductGroupId", "int not null");
			db.AddNamedPrimaryKey("PredefinedNotesGroups", "PK__Predefin__9D9C99D210F7A005", "PredefinedNoteId", "ProductGroupType", "ProductGroupId");
		}

		private void AddPosGroupToPriceList(IDBContext db)
		{
			// Uses the same pattern as Supplier, Warehouse, User, NamedDiscount and Offer:
			// existing rows get ValidForAllPosGroups = true, and a join table with a composite key
			// and two foreign keys lists the allowed PosGroups.
			db.AddNotNullColumn("PriceList", "ValidForAllPosGroups", "bit", true);
			db.ExecuteNonQuery(@"
create table PriceListPosGroups (
	PriceListId INT NOT NULL,
	PosGroupId INT NOT NULL,
	primary key (PriceListId, PosGroupId)
)
");
			db.AddForeignKey("FK_PriceListPosGroups_PriceListId_PriceList", "PriceListPosGroups", "PriceListId", "PriceList");
			db.AddForeignKey("FK_PriceListPosGroups_PosGroupId_PosGroup", "PriceListPosGroups", "PosGroupId", "PosGroup");
		}

		private void AddPrimaryKeyToIndexItem(IDBContext db)
		{
			// Any existing primary key is dropped first, whatever its name. An empty name means
			// none exists, and then the new key is added directly.
			var primaryKeyName = db.GetPrimaryKeyName("IndexItem");
			if (!string.IsNullOrEmpty(primaryKeyName)) 
			{
				db.DropConstraint("IndexItem", primaryKeyName);
			}

			db.AddNamedPrimaryKey("IndexItem", "PK_IndexItem", "IndexedGroupId", "EntityTypeName", "EntityId");
		}

		private void AddPrimaryKeyToStorageOptions(IDBContext db)
		{
			var primaryKeyName = db.GetPrimaryKeyName("StorageOptions");
			if (!string.IsNullOrEmpty(primaryKeyName))
			{
				db.DropConstraint("StorageOptions", primaryKeyName);
			}

			// The key spans all five columns, so rows are distinct only when every one of these
			// values matches.
			db.AddNamedPrimaryKey("StorageOptions", "PK__StorageO__5C77D94AAC7A2A87", "ProductId", "MinStock", "MaxStock", "Location", "WarehouseId");
		}

		private void AddPrimaryKeyToProfilePermission(IDBContext db)
		{
			// Holds each (ProfileId, Permission) pair that occurs more than once, read before any
			// change is made.
			var repeated = new List<Tuple<int, int>>();
			db.ExecuteReader(@"
select ProfileId, Permission 
from ProfilePermission 
group by ProfileId, Permission
having count(*) > 1", delegate(IDataReader reader)
			{
				repeated.Add(Tuple.Create(Convert.ToInt32(reader["ProfileId"]), Convert.ToInt32(reader["Permission"])));
			});

			// Each duplicated pair is deleted entirely and then inserted back exactly once: a pair
			// present three times ends as one row. The values are integers read from the database,
			// and they are formatted into the SQL text with the F extension.
			repeated.ForEach(s => db.ExecuteNonQuery("delete from ProfilePermission where ProfileId = {0} and Permission = {1}".F(s.Item1, s.Item2)));
			repeated.ForEach(s => db.ExecuteNonQuery("insert into ProfilePermission(ProfileId, Permission) values({0}, {1})".F(s.Item1, s.Item2)));
			// Permission must be NOT NULL, and no pair may repeat, before the composite primary
			// key can be added.
			db.AlterColumnType("ProfilePermission", "Permission", "int not null");
			db.AddNamedPrimaryKey("ProfilePermission", "PK__ProfileP__9650FB6AC7FE2881", "ProfileId", "Permission");
		}

		private void AddPosGroupsToOffer(IDBContext db)
		{
			// Existing offers stay valid for all PosGroups; OfferPosGroups lists specific groups.
			db.AddNotNullColumn("Offer", "ValidForAllPosGroups", "bit", true);
			db.ExecuteNonQuery(@"
create table OfferPosGroups (
       OfferId INT not null,
       PosGroupId INT not null,
       primary key (OfferId, PosGroupId)
    )");
			db.AddForeignKey("FK_OfferPosGroups_PosGroupId_PosGroup", "OfferPosGroups", "PosGroupId", "PosGroup");
			db.AddForeignKey("FK_OfferPosGroups_OfferId_Offer", "OfferPosGroups", "OfferId", "Offer");
		}

		private void AddPosGroupsToNamedDiscount(IDBContext db)
		{
			// Existing named discounts stay valid for all PosGroups; NamedDiscountPosGroups lists
			// specific groups.
			db.AddNotNullColumn("NamedDiscount", "ValidForAllPosGroups", "bit", true);
			db.ExecuteNonQuery(@"
create table NamedDiscountPosGroups (
	NamedDiscountId INT NOT NULL,
	PosGroupId INT NOT NULL,
	primary key (NamedDiscountId, PosGroupId)
)
");
			db.AddForeignKey("FK_NamedDiscountPosGroups_NamedDiscountId_NamedDiscount", "NamedDiscountPosGroups", "NamedDiscountId", "NamedDiscount");
			db.AddForeignKey("FK_NamedDiscountPosGroups_PosGroupId_PosGroup", "NamedDiscountPosGroups", "PosGroupId", "PosGroup");
		}

		private void RemoveSaleCenterTicketTypeField(IDBContext db)
		{
			db.RemoveColumn("SaleCenter", "TicketType");
		}

		private void RemovePriceListDiscriminatorField(IDBContext db)
		{
			db.RemoveColumn("PriceList", "PriceListType");
		}

		private void AddOpenerPosToTicket(IDBContext db)
		{
			// The column is added with 0 so that NOT NULL holds. The UPDATE takes the PosId of an
			// audit event for the ticket with PosId > 0, or otherwise the lowest Id of a
			// non-deleted Pos. When several events match, SQL Server uses one of them without a
			// defined choice. The foreign key is added only after this fill, since 0 would violate
			// it.
			db.AddNotNullColumn("Ticket", "OpenerPosId", "int", 0);
			db.ExecuteNonQuery(@"
				update t set OpenerPosId=coalesce(ae.PosId, (select min(id) from Pos where DeletionDate is null))
				from Ticket t left outer join AuditEvent ae on ae.TicketId = t.Id and ae.PosId > 0");
			db.AddForeignKey("FK_Ticket_OpenerPosId_Pos", "Ticket", "OpenerPosId", "Pos");
		}

		private void RemoveAllCustomerUniqueRestrictions(IDBContext db)
		{
			// Every unique constraint on Customer is dropped, whatever its name, together with the
			// trg_unique_cif trigger.
			foreach (var constraintName in db.GetUniqueKeys("Customer"))
			{
				db.DropConstraint("Customer", constraintName);
			}
			db.ExecuteNonQuery("drop trigger trg_unique_cif");
		}
		
		private void RemoveIdentityColumnFromCustomer(IDBContext db)
		{
			// The identity property can't be removed from a column in place, so the values are
			// copied into a new plain int column. The fill value 1 exists only to satisfy NOT NULL
			// until the copy replaces it.
			db.AddNotNullColumn("Customer", "NewId", "int", 1);	
			db.ExecuteNonQuery("update Customer set NewId = Id");

			// Tenemos que borrar las foreign keys antes de poder borrar la primary key
			if (db.ExistsForeignKey("CustomerOffer", "FK_CustomerOffer_Customer_Id_Customer"))
			{
				db.DropConstraint("CustomerOffer", "FK_CustomerOffer_Customer_Id_Customer");
			}
			if (db.ExistsForeignKey("CustomerOffer", "FK_CustomerOffer_CustomerId_Offer"))
			{
				db.DropConstraint("CustomerOffer", "FK_CustomerOffer_CustomerId_Offer");
			}			
			if (db.ExistsForeignKey("CustomerOffer", "FK_CustomerOffer_CustomerId_Customer"))
			{
				db.DropConstraint("CustomerOffer", "FK_CustomerOffer_CustomerId_Customer");
			}			

			// The old primary key name is kept and reused, so Customer ends with a key of the same
			// name on the new Id. Only one foreign key from CustomerOffer is recreated.
			var primaryKeyName = db.GetPrimaryKeyName("Customer");
			db.DropConstraint("Customer", primaryKeyName);			
			db.RemoveColumn("Customer", "Id");
			db.RenameColumn("Customer", "NewId", "Id");
			db.AddNamedPrimaryKey("Customer", primaryKeyName, "Id");
			db.AddForeignKey("FK_CustomerOffer_CustomerId_Customer", "CustomerOffer", "CustomerId", "Customer");
		}

		private void RemoveKitchenPrintTemplateFromPos(IDBContext db)
		{
			// The foreign key is dropped first, because a column that a constraint references
			// can't be removed.
			db.DropConstraint("Pos", "FK_Pos_KitchenPrintTemplateId_KitchenPrintTemplate");
			db.RemoveColumn("Pos", "KitchenPrintTemplateId");
		}

		private void AddKitchenPrintTemplateName(IDBContext db)
		{
			// Existing kitchen templates get an empty Name so the NOT NULL column can be added to
			// a populated table.
			db.AddNotNullColumn("KitchenPrintTemplate", "Name", "NVARCHAR(100)", string.Empty);			
		}

		private void UpdateWarnLowStockAndCompactLinesOnSaleKey(IDBContext db)
		{
			// Strips the SystemCloseOut. prefix from two keys in WorkplaceValue, which exists only
			// after AddWorkplace has copied SettingsValue into it.
			db.ExecuteNonQuery($"update WorkplaceValue set [Key] = 'WarnOnLowStock' where [Key] = 'SystemCloseOut.WarnOnLowStock'");
			db.ExecuteNonQuery($"update WorkplaceValue set [Key] = 'CompactLinesOnSale' where [Key] = 'SystemCloseOut.CompactLinesOnSale'");
		}

		private void AddWorkplaceToSystemCloseOut(IDBContext db)
		{			
			// The fill value 1 points at the first Workplace row, which AddWorkplace inserts into
			// a new identity table; the foreign key then checks that this row exists.
			db.AddNotNullColumn("SystemCloseOut", "WorkplaceId", "int", 1);			
			db.AddForeignKey("FK_SystemCloseOut_WorkplaceId_Workplace", "SystemCloseOut", "WorkplaceId", "Workplace");			
		}

		private void AddWorkplaceToPosGroup(IDBContext db)
		{			
			// Same as SystemCloseOut: existing PosGroups are assigned to Workplace 1 before the
			// foreign key is enforced.
			db.AddNotNullColumn("PosGroup", "WorkplaceId", "int", 1);			
			db.AddForeignKey("FK_PosGroup_WorkplaceId_Workplace", "PosGroup", "WorkplaceId", "Workplace");			
		}

		/// <summary>
		/// Creates the Workplace table and its two communication tables and WorkplaceValue, then
		/// moves the contents of Settings and SettingsValue into them. Settings and SettingsValue
		/// are deleted only after every copy has run.
		/// </summary>
		private void AddWorkplace(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table HubComms(
	Id int identity not null,
	PendingDataId nvarchar(38) null,
	PendingDataXmlContent text null,
	PendingDataVersion nvarchar(20) null,
	UploadedDataId nvarchar(38) null,
	UploadedDataVersion nvarchar(20) null,
	UploadedDataXmlContent text null,
	CheckDate datetime null,
	CheckVersion nvarchar(20) null,
	PendingDataGenerationDate datetime null,
	DownloadStatus int not null,
	DownloadConfirmationDate datetime null,
	DownloadErrorMessage nvarchar(max) null,
	UploadStatus int not null,
	UploadDate datetime null,
	UploadErrorMessage nvarchar(max) null,
	WorkplaceId int not null,
	primary key (id))
");

			db.ExecuteNonQuery(@"
create table HubClientComms(
	Id int identity not null,
	XmlCachedData text null,
	CheckDate datetime null,
	HubVersion nvarchar(20) null,
	DownloadStatus int not null,
	DownloadConfirmationDate datetime null,
	DownloadErrorMessage nvarchar(max) null,
	UploadStatus int not null,
	UploadDate datetime null,
	UploadErrorMessage nvarchar(max) null,
	WorkplaceId int not null,
	primary key (id))
");

			db.ExecuteNonQuery(@"
create table Workplace (
        Id INT IDENTITY NOT NULL,
       DeletionDate DATETIME null,
       Name NVARCHAR(120) not null,
       Telephone NVARCHAR(100) not null,
       Email NVARCHAR(100) not null,
       Web NVARCHAR(100) not null,
       Manager NVARCHAR(100) not null,
       ConnectionToken NVARCHAR(100) not null,
	   AllowDownloadFromOtherVersion bit not null,
	   LastUploadedMessageId bigint not null,
	   LastSystemCloseOutNumber int not null,
       Street NVARCHAR(100) null,
       City NVARCHAR(100) null,
       Region NVARCHAR(100) null,
       ZipCode NVARCHAR(100) null,
       BasicInvoiceSerieId INT not null,
       StandardInvoiceSerieId INT not null,
       DeliveryNoteSerieId INT not null,
       StandardRefundSerieId INT not null,
       BasicRefundSerieId INT not null,
       SalesOrderSerieId INT not null,
       TrainingBasicInvoiceSerieId INT not null,
       TrainingStandardInvoiceSerieId INT not null,
       TrainingDeliveryNoteSerieId INT not null,
       TrainingStandardRefundSerieId INT not null,
       TrainingBasicRefundSerieId INT not null,
       TrainingSalesOrderSerieId INT not null,
       AutoCloseTime DATETIME null,
	   KitchenPrintTemplateId INT not null,
       TipRate DECIMAL(12, 6) not null,
       TipApplyTo INT not null,
       TipIgnoreTicketDiscounts BIT not null,
       TipVatId INT null,
       primary key (Id),
      unique (DeletionDate, Name)
    )");

			// Constraints
			db.AddForeignKey("FK_Workplace_BasicInvoiceSerieId_Serie", "Workplace", "BasicInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_StandardInvoiceSerieId_Serie", "Workplace", "StandardInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_DeliveryNoteSerieId_Serie", "Workplace", "DeliveryNoteSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_StandardRefundSerieId_Serie", "Workplace", "StandardRefundSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_BasicRefundSerieId_Serie", "Workplace", "BasicRefundSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_SalesOrderSerieId_Serie", "Workplace", "SalesOrderSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingBasicInvoiceSerieId_Serie", "Workplace", "TrainingBasicInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingStandardInvoiceSerieId_Serie", "Workplace", "TrainingStandardInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingDeliveryNoteSerieId_Serie", "Workplace", "TrainingDeliveryNoteSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingStandardRefundSerieId_Serie", "Workplace", "TrainingStandardRefundSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingBasicRefundSerieId_Serie", "Workplace", "TrainingBasicRefundSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TrainingSalesOrderSerieId_Serie", "Workplace", "TrainingSalesOrderSerieId", "Serie");
			db.AddForeignKey("FK_Workplace_TipVatId_Vat", "Workplace", "TipVatId", "Vat");
			db.AddForeignKey("FK_Workplace_KitchenPrintTemplateId_KitchenPrintTemplate", "Workplace", "KitchenPrintTemplateId", "KitchenPrintTemplate");
			db.AddForeignKey("FK_HubComms_WorkplaceId_HubComms", "HubComms", "WorkplaceId", "Workplace");
			db.AddForeignKey("FK_HubClientComms_WorkplaceId_HubClientComms", "HubClientComms", "WorkplaceId", "Workplace");

			db.ExecuteNonQuery(@"
 create table WorkplaceValue (
        WorkplaceId INT not null,
       [Value] NVARCHAR(255) null,
       [Key] NVARCHAR(255) not null,
       primary key (WorkplaceId, [Key])
    )");
			db.AddForeignKey("FK_WorkplaceValue_WorkplaceId_Workplace", "WorkplaceValue", "WorkplaceId", "Workplace");

			// Inserts one Workplace named 'Local' per Settings row, with empty contact fields.
			// LastSystemCloseOutNumber is the highest existing close-out Number, or 0 when
			// SystemCloseOut is empty. KitchenPrintTemplateId is the literal 1.
			db.ExecuteNonQuery(@"
insert into Workplace(
	Name,
	Telephone,
	Email,
	Web,
	Manager,
	ConnectionToken,
	Street,
	City,
	Region,
	ZipCode,
	AllowDownloadFromOtherVersion,
    LastUploadedMessageId,
	LastSystemCloseOutNumber,
	BasicInvoiceSerieId, 
	StandardInvoiceSerieId, 
	DeliveryNoteSerieId, 
	StandardRefundSerieId, 
	BasicRefundSerieId,
	SalesOrderSerieId,
	TrainingBasicInvoiceSerieId,
	TrainingStandardInvoiceSerieId,
	TrainingDeliveryNoteSerieId,
	TrainingStandardRefundSerieId,
	TrainingBasicRefundSerieId,
	TrainingSalesOrderSerieId,
	AutoCloseTime,
	KitchenPrintTemplateId,
	TipRate,
	TipApplyTo,
	TipIgnoreTicketDiscounts)
select 
	'Local',
	'',
	'',
	'',
	'',
	'',
	'',
	'',
	'',
	'',
	0,
    0,
	(select coalesce(max(Number), 0) from SystemCloseOut),
	BasicInvoiceSerieId, 
	StandardInvoiceSerieId, 
	DeliveryNoteSerieId, 
	StandardRefundSerieId, 
	BasicRefundSerieId,
	SalesOrderSerieId,
	TrainingBasicInvoiceSerieId,
	TrainingStandardInvoiceSerieId,
	TrainingDeliveryNoteSerieId,
	TrainingStandardRefundSerieId,
	TrainingBasicRefundSerieId,
	TrainingSalesOrderSerieId,
	AutoCloseTime,
	1,
	TipRate,
	TipApplyTo,
	TipIgnoreTicketDiscounts
from
	Settings");

			// Each comms table gets one row with status 0, linked to whichever Workplace row top 1
			// returns; no ordering is given.
			db.ExecuteNonQuery(@"
insert into HubComms(DownloadStatus, UploadStatus, WorkplaceId) 
select 0,0, (select top 1 id from Workplace)");

			db.ExecuteNonQuery(@"
insert into HubClientComms(DownloadStatus, UploadStatus, WorkplaceId) 
select 0,0, (select top 1 id from Workplace)");

			// Every SettingsValue pair is copied with WorkplaceId fixed at 1 rather than taken
			// from the inserted Workplace.
			db.ExecuteNonQuery(@"
insert into WorkplaceValue(
	WorkplaceId,
	[Value],
	[Key])
select
	1,
	[Value],
	[Key]
from SettingsValue");

			db.DeleteTable("SettingsValue");

			db.DeleteTable("Settings");
		}

		private void AddWebAdmin(IDBContext db)
		{
			// WebAdmin starts with the document print templates of one Pos row, LanguageCode 'es'
			// and CanCreateDocuments off. If Pos has no rows, no WebAdmin row is inserted, and the
			// serie columns stay NULL.
			db.ExecuteNonQuery(@"
create table WebAdmin (
	Id int identity(1,1) not null,
	LanguageCode nvarchar(10) not null,
	BasicInvoicePrintTemplateId int not null,
	StandardInvoicePrintTemplateId int not null,
	DeliveryNotePrintTemplateId int not null,
	BasicInvoiceSerieId int NULL,
	StandardInvoiceSerieId int NULL,
	DeliveryNoteSerieId int NULL,
	StandardRefundSerieId int NULL,
	BasicRefundSerieId int NULL,
	CanCreateDocuments bit NOT NULL,
	primary key (Id))
");
			db.AddForeignKey("FK_WebAdmin_BasicInvoicePrintTemplateId_PrintTemplate", "WebAdmin", "BasicInvoicePrintTemplateId", "PrintTemplate");
			db.AddForeignKey("FK_WebAdmin_StandardInvoicePrintTemplateId_PrintTemplate", "WebAdmin", "StandardInvoicePrintTemplateId", "PrintTemplate");
			db.AddForeignKey("FK_WebAdmin_DeliveryNotePrintTemplateId_PrintTemplate", "WebAdmin", "DeliveryNotePrintTemplateId", "PrintTemplate");
			db.AddForeignKey("FK_WebAdmin_BasicInvoiceSerieId_Serie", "WebAdmin", "BasicInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_WebAdmin_StandardInvoiceSerieId_Serie", "WebAdmin", "StandardInvoiceSerieId", "Serie");
			db.AddForeignKey("FK_WebAdmin_DeliveryNoteSerieId_Serie", "WebAdmin", "DeliveryNoteSerieId", "Serie");
			db.AddForeignKey("FK_WebAdmin_StandardRefundSerieId_Serie", "WebAdmin", "StandardRefundSerieId", "Serie");
			db.AddForeignKey("FK_WebAdmin_BasicRefundSerieId_Serie", "WebAdmin", "BasicRefundSerieId", "Serie");
			
			db.ExecuteNonQuery(@"
insert into WebAdmin (BasicInvoicePrintTemplateId, StandardInvoicePrintTemplateId, DeliveryNotePrintTemplateId, LanguageCode, CanCreateDocuments)
select top 1 p.BasicInvoicePrintTemplateId, p.StandardInvoicePrintTemplateId, p.DeliveryNotePrintTemplateId, 'es', 0
from Pos p 
");
		}
		
		private void AddPosGroupsToSupplier(IDBContext db)
		{						
			// Adds the column that HasBeenApplied checks; existing suppliers default to being
			// valid for all PosGroups.
			db.AddNotNullColumn("Supplier", "ValidForAllPosGroups", "bit", true);

			db.ExecuteNonQuery(@"
create table SupplierPosGroups (
       SupplierId INT not null,
       PosGroupId INT not null,
       primary key (SupplierId, PosGroupId)
    )");
     
			db.AddForeignKey("FK_SupplierPosGroups_PosGroupId_PosGroup", "SupplierPosGroups", "PosGroupId", "PosGroup");									
			db.AddForeignKey("FK_SupplierPosGroups_SupplierId_Supplier", "SupplierPosGroups", "SupplierId", "Supplier");
		}

		private void AddPosGroupsToWarehouse(IDBContext db)
		{			
			// Existing warehouses default to all PosGroups; WarehousePosGroups holds specific
			// assignments.
			db.AddNotNullColumn("Warehouse", "ValidForAllPosGroups", "bit", true);

			db.ExecuteNonQuery(@"
create table WarehousePosGroups (
       WarehouseId INT not null,
       PosGroupId INT not null,
       primary key (WarehouseId, PosGroupId)
    )");
     
			db.AddForeignKey("FK_WarehousePosGroups_PosGroupId_PosGroup", "WarehousePosGroups", "PosGroupId", "PosGroup");									
			db.AddForeignKey("FK_WarehousePosGroups_WarehouseId_Warehouse", "WarehousePosGroups", "WarehouseId", "Warehouse");
		}

		private void AddPosGroupsToUser(IDBContext db)
		{						
			// Existing users default to all PosGroups; UserPosGroups holds specific assignments.
			db.AddNotNullColumn("User", "ValidForAllPosGroups", "bit", true);

			db.ExecuteNonQuery(@"
create table UserPosGroups (
       UserId INT not null,
       PosGroupId INT not null,
       primary key (UserId, PosGroupId)
    )");
     
			db.AddForeignKey("FK_UserPosGroups_PosGroupId_PosGroup", "UserPosGroups", "PosGroupId", "PosGroup");									
			db.AddForeignKey("FK_UserPosGroups_UserId_User", "UserPosGroups", "UserId", "User");
		}
	}
}
