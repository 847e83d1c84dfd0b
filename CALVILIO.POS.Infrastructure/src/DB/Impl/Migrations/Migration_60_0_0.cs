/*
 * Adds tip settings to print templates, preparation types for addins, addin roles, fixed-price
 * strategies, custom permissions, named discounts and ticket discount columns, and renames a POS
 * column. The order in Up carries dependencies. The SaleFormat preparation column is added before
 * AddAddinRoles copies it and drops it. CustomPermission is created before the discount and
 * profile tables, which hold foreign keys to it. Most helpers create tables with raw SQL and then
 * add foreign keys through db.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_60_0_0 : Migration
	{
		/// <summary>
		/// Keyed on ShowSuggestedTip, the first column added in Up.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("PrintTemplate", "ShowSuggestedTip");
		}

		protected override void Up(IDBContext db)
		{
			AddTipColumnsToPrintTemplate(db);
			AddUsePreparationTypeToSaleFormat(db);
			UpdateTicketLineAddinPreparationType(db);
			UpdateDisplayPreparation(db);
			AddAddinRoles(db);
			AddFixedPriceStrategy(db);
			UpdateSmartphoneDisplayProfile(db);
			AddCustomPermission(db);
			AddNamedDiscounts(db);
			AddCustomPermissionToUserProfile(db);
			AddAppliedDiscountToTicket(db);
			RenameUseCashkeeperInPosTable(db);
		}

		private void RenameUseCashkeeperInPosTable(IDBContext db)
		{
			db.RenameColumn("Pos", "UseCashKeeper", "UseCashControl");
		}

		private void AddAppliedDiscountToTicket(IDBContext db)
		{
			// Nullable, so existing tickets and lines carry no discount; the four-character code
			// matches the size of NamedDiscount.Code.
			db.AddNullColumn("Ticket", "DiscountId", "INT");
			db.AddNullColumn("Ticket", "DiscountCode", "NVARCHAR(4)");
			db.AddNullColumn("TicketLine", "DiscountId", "INT");
			db.AddNullColumn("TicketLine", "DiscountCode", "NVARCHAR(4)");
		}

		private void AddCustomPermissionToUserProfile(IDBContext db)
		{
			// Link table between profiles and permissions; the composite key allows each pair only
			// once.
			db.ExecuteNonQuery(@"
create table ProfileCustomPermission (
       ProfileId INT not null,
       PermissionId INT not null,
       primary key (ProfileId, PermissionId)
    )");

			db.AddForeignKey("FK_ProfileCustomPermission_PermissionId_CustomPermission", "ProfileCustomPermission", "PermissionId", "CustomPermission");
			db.AddForeignKey("FK_ProfileCustomPermission_ProfileId_UserProfile", "ProfileCustomPermission", "ProfileId", "UserProfile");		
		}

		private void AddCustomPermission(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table CustomPermission (
       Id INT IDENTITY NOT NULL,
       Name NVARCHAR(120) not null,
       ApplicationType INT not null,
       primary key (Id),
      unique (Name)
    )");

			// Reseeds the identity to 1000000, so Ids generated for this table sit far above 1.
			db.ExecuteNonQuery("DBCC checkident ('CustomPermission', reseed, 1000000)");	
		}

		private void AddNamedDiscounts(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table NamedDiscount (
       Id INT IDENTITY NOT NULL,
       Type INT not null,
       Name NVARCHAR(120) not null,
	   Code NVARCHAR(4) not null,
       Rate DECIMAL(12,4) not null,
       PermissionId INT not null,
       primary key (Id),
      unique (Name)
    )");

			db.AddForeignKey("FK_NamedDiscount_PermissionId_CustomPermission", "NamedDiscount", "PermissionId", "CustomPermission");
		}

		private void UpdateSmartphoneDisplayProfile(IDBContext db)
		{
			// For type 1 profiles, common actions above position 5 move up by two, then positions
			// 3 to 5 move up by one. The order matters: shifting by one first would push 5 to 6,
			// and the second update would then shift it again. Positions 1 to 7 end as 1, 2, 4, 5,
			// 6, 8, 9, which leaves 3 and 7 free for the two InsertNullButton calls.
			db.ExecuteNonQuery(@"
			update common set common.Position = common.Position + 2 from DisplayProfileCommonAction as common inner join DisplayProfile as dp on common.DisplayProfileId = dp.Id  where common.Position > 5 and dp.Type = 1");
			db.ExecuteNonQuery(@"
			update common set common.Position = common.Position + 1 from DisplayProfileCommonAction as common inner join DisplayProfile as dp on common.DisplayProfileId = dp.Id  where common.Position > 2 and common.Position < 6 and dp.Type = 1");

			InsertNullButton(db, 3);
			InsertNullButton(db, 7);
		}

		private void InsertNullButton(IDBContext db, int position)
		{
			const string nullActionButtonGuid = "{ACA17932-E0EF-4313-A193-A186B8381BB3}";

			// Adds the button at the given position once per type 1 profile that already has
			// common actions. Distinct is needed because the join yields one row per existing
			// action, and profiles with no actions get no button.
			db.ExecuteNonQuery(@"
					insert into DisplayProfileCommonAction(DisplayProfileId, ActionButtonId, ""Position"")
					select distinct DisplayProfileId, '{0}', {1} 
					from DisplayProfileCommonAction common inner join DisplayProfile dp on dp.Id = common.DisplayProfileId
					where dp.Type = 1".F(nullActionButtonGuid, position));
				
		}

		private void AddFixedPriceStrategy(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table FixedPriceStrategy (
       Id INT IDENTITY NOT NULL,
       RequiredQuantity DECIMAL(12, 3) not null,
       primary key (Id)
    )");

			// Link tables with composite keys; FixedPricesByPriceList allows a null price.
			db.ExecuteNonQuery(@"
create table FixedPriceStrategySaleFormat (
       FixedPriceStrategyId INT not null,
       SaleFormatId INT not null,
       primary key (FixedPriceStrategyId, SaleFormatId)
    )");

			db.ExecuteNonQuery(@"
create table FixedPricesByPriceList (
       FixedPriceStrategyId INT not null,
       Price DECIMAL(12, 3) null,
       PriceListId INT not null,
       primary key (FixedPriceStrategyId, PriceListId)
    )");

			db.AddForeignKey("FK_FixedPriceStrategySaleFormat_FixedPriceStrategyId_FixedPriceStrategy", "FixedPriceStrategySaleFormat", "FixedPriceStrategyId", "FixedPriceStrategy");
			db.AddForeignKey("FK_FixedPricesByPriceList_FixedPriceStrategyId_FixedPriceStrategy", "FixedPricesByPriceList", "FixedPriceStrategyId", "FixedPriceStrategy");
		}

		private void AddAddinRoles(IDBContext db)
		{
			db.ExecuteNonQuery(@"
    create table AddinRole (
        Id INT IDENTITY NOT NULL,
       Name NVARCHAR(120) not null,
       MaxAddins INT not null,
       MinAddins INT not null,
       UsePreparationType INT not null,
       StyleText NVARCHAR(100) not null,
       StyleBackColor NVARCHAR(10) not null,
       StyleImageId UNIQUEIDENTIFIER not null,
       SaleFormatId INT null,
       AddinRoleIndex INT null,
       primary key (Id)
    )
");

			db.ExecuteNonQuery(@"
 create table AddinRoleAddin (
       AddinRoleId INT not null,
       AddinId INT not null,
       AddinIndex INT not null,
       primary key (AddinRoleId, AddinIndex)
    )
");

			db.AddForeignKey("FK_AddinRole_SaleFormatId_SaleFormat", "AddinRole", "SaleFormatId", "SaleFormat");
			db.AddForeignKey("FK_AddinRoleAddin_AddinId_SaleFormat", "AddinRoleAddin", "AddinId", "SaleFormat");
			db.AddForeignKey("FK_AddinRoleAddin_AddinRoleId_AddinRole", "AddinRoleAddin", "AddinRoleId", "AddinRole");

			// Each sale format with at least one addin gets a single role at index 0, copying its
			// min, max and preparation type; formats without addins get no role.
			db.ExecuteNonQuery(@"
insert into AddinRole(Name, MaxAddins, MinAddins, UsePreparationType, StyleText, StyleBackColor, StyleImageId, SaleFormatId, AddinRoleIndex)
select 
	'Añadidos',
	sf.MaxAddins,
	sf.MinAddins,
	sf.UsePreparationType,
	'Añadidos',
	'0xFFFFFFFF',
	'00000000-0000-0000-0000-000000000000',
	sf.Id,
	0
from 
	SaleFormat sf
where
	exists (select 1 from SaleFormatAddin where MainId = sf.Id)
");

			// Moves every addin to the role of its former main format and keeps its index; since
			// each format has only one role, the join matches once per addin.
			db.ExecuteNonQuery(@"
insert into AddinRoleAddin(AddinRoleId, AddinId, AddinIndex)
select
	r.Id, sfa.AddinId, sfa.AddinIndex
from
	SaleFormatAddin sfa inner join AddinRole r on r.SaleFormatId = sfa.MainId
");

			// The source table and columns are dropped only after both copies, because the inserts
			// read them.
			db.DeleteTable("SaleFormatAddin");
			db.RemoveColumn("SaleFormat", "UsePreparationType");
			db.RemoveColumn("SaleFormat", "MinAddins");
			db.RemoveColumn("SaleFormat", "MaxAddins");
		}

		private void UpdateDisplayPreparation(IDBContext db)
		{
			// Filled from the parent item before the foreign key is added, so rows carry their
			// item's PreparationType id instead of the placeholder 0.
			db.AddNotNullColumn("DisplayPreparationItemAddin", "PreparationTypeId", "int", 0);
			db.ExecuteNonQuery("update addin set PreparationTypeId = main.PreparationTypeId from DisplayPreparationItemAddin as addin inner join DisplayPreparationItem as main on addin.DisplayPreparationItemId = main.Id");

			db.AddForeignKey("FK_DisplayPreparationItemAddin_PreparationTypeId_PreparationType", "DisplayPreparationItemAddin", "PreparationTypeId", "PreparationType");
			db.RemoveColumn("DisplayPreparationItem", "ProductName");
			db.RemoveColumn("DisplayPreparationItemAddin", "ProductName");
		}

		private void UpdateTicketLineAddinPreparationType(IDBContext db)
		{
			// Gives every addin line the preparation type of its main ticket line.
			db.ExecuteNonQuery("update addin set PreparationTypeId = main.PreparationTypeId from TicketLineAddin as addin inner join TicketLine as main on addin.TicketLineId = main.Id");
		}

		private void AddUsePreparationTypeToSaleFormat(IDBContext db)
		{
			// UsePreparationType.FromMain is the default; AddAddinRoles later copies this column
			// into the roles and then drops it.
			db.AddNotNullColumn("SaleFormat", "UsePreparationType", "int", UsePreparationType.FromMain);
		}

		private void AddTipColumnsToPrintTemplate(IDBContext db)
		{
			db.AddNotNullColumn("PrintTemplate", "ShowSuggestedTip", "bit", false);
			// TipRate defaults to 0.1 and TipType to TicketType.VatNotIncluded.
			db.AddNotNullColumn("PrintTemplate", "TipRate", "decimal(12,4)", .1m);
			db.AddNotNullColumn("PrintTemplate", "TipType", "int", TicketType.VatNotIncluded);
		}
	}
}
