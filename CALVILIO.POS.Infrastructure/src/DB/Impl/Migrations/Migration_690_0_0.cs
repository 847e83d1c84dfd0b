/*
 * Brings a SQL Server schema forward one step by running seven schema and data changes on the
 * given IDBContext in a fixed order. HasBeenApplied treats the migration as done once column
 * Pos.SearchMode is gone, and RemoveDesktopProfiles drops that column as Up's first step. The
 * other steps add tables, columns, indexes and keys. They also deduplicate ProductRecipe and
 * rewrite two uniqueness triggers.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_690_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return !db.ExistsColumn("Pos", "SearchMode");
		}

		protected override void Up(IDBContext db)
		{
			RemoveDesktopProfiles(db);
			AddAdjustIngredientsOnSaleToProduct(db);
			AddTicketLineRemovedIngredient(db);
			AddWarehouseApp(db);
			RemoveRollbackInTriggers(db);
			AddIndexToTicketCreationDate(db);
			AddAppliedOfferCodeToOnlineReservation(db);
		}

		private void AddIndexToTicketCreationDate(IDBContext db)
		{
			if (!db.ExistsIndex("IDX_TICKET_CREATION_DATE"))
			{
				db.ExecuteNonQuery("create nonclustered index IDX_TICKET_CREATION_DATE on [dbo].[ticket] ([creationdate])");
			}
		}

		private void AddAppliedOfferCodeToOnlineReservation(IDBContext db)
		{
			// The empty string is passed as the default that fills the new not-null column on
			// existing rows.
			db.AddNotNullColumn("OnlineReservation", "AppliedOfferCode", "nvarchar(4)", string.Empty);
		}

		private void AddWarehouseApp(IDBContext db)
		{
			AddPurchaseOrdersCategoryTags(db);
			AddIndexToMovement(db);
		}

		private void AddIndexToMovement(IDBContext db)
		{
            db.ExecuteNonQuery(@"
				create nonclustered index idx_movement_warehouseId_productId
				on [dbo].[movement] ([warehouseid],[productid])
				include ([quantityinsaleunit])");
		}

		private void AddPurchaseOrdersCategoryTags(IDBContext db)
		{
			db.ExecuteNonQuery(@"create table WebAdminPurchaseOrdersCategoryTags(
	WebAdminId int NOT NULL,
	Tag nvarchar(120) NOT NULL,
	primary key (WebAdminId, Tag)
)");

			db.AddForeignKey("FK_WebAdminPurchaseOrdersCategoryTags_WebAdminId_WebAdmin",
				"WebAdminPurchaseOrdersCategoryTags",
				"WebAdminId",
				"WebAdmin");
		}

		private void RemoveRollbackInTriggers(IDBContext db)
		{
			// The new trigger bodies report a duplicate with raiserror severity 16 and contain no
			// rollback statement. A barcode counts as duplicated only when both the existing
			// product and the inserted line's product are not deleted. Only the first duplicated
			// value found is put in the message.
			db.ExecuteNonQuery(@"ALTER trigger [dbo].[trg_unique_barcode] on [dbo].[ProductBarcode] for insert, update as

					set nocount on

					declare @duplicated as nvarchar(500)
					set @duplicated = (
						select top 1 i.Value
						from
							inserted i
							inner join ProductBarcode pb on i.Value = pb.Value
							inner join Product p on pb.ProductId = p.Id
							inner join Product ip on i.ProductId = ip.Id
						where
							p.DeletionDate is null 
							and ip.DeletionDate is null
							and p.Id <> i.ProductId
					)

					if @duplicated is not null
					begin			
						declare @msg as nvarchar(500)
						set @msg ='Se ha intentado insertar o actualizar un código de barras repetido: ' + @duplicated
						raiserror(@msg, 16, 1)
					end");

			// A PLU that is null or an empty string is exempt, and only rows on other products
			// that are not deleted are compared.
			db.ExecuteNonQuery(@"ALTER trigger [dbo].[trg_unique_plu] on [dbo].[Product] for insert, update as

					set nocount on

					if exists (
						select 1
						from
							inserted i
							inner join Product p on i.PriceLookupCode = p.PriceLookupCode
						where
							p.DeletionDate is null
							and i.DeletionDate is null
							and p.Id <> i.Id
							and i.PriceLookupCode is not null 
							and i.PriceLookupCode <> ''
					)
					begin
						raiserror(N'Se ha intentado insertar o actualizar una PLU repetida', 16, 1)
					end");
		}

		private void AddTicketLineRemovedIngredient(IDBContext db)
		{
			// The primary key includes ProductName, so one ticket line can record the same
			// ProductId more than once under different names.
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[TicketLineRemovedIngredient](
	[TicketLineId] [int] NOT NULL,
	[ProductId] [int] NOT NULL,
	[ProductName] [nvarchar](120) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[TicketLineId] ASC,
	[ProductId] ASC,
	[ProductName] ASC
))");

			db.AddForeignKey("FK_TicketLineRemovedIngredient_TicketLineId_TicketLine",
				"TicketLineRemovedIngredient",
				"TicketLineId",
				"TicketLine");
		}

		private void AddAdjustIngredientsOnSaleToProduct(IDBContext db)
		{
			db.AddNullColumn("Product", "AdjustIngredientsOnSale", "bit");

			// Both columns are made not null before AddPrimaryKey runs, because primary key
			// columns cannot be nullable.
			db.AlterColumnType("ProductRecipe", "ShrinkRate", "decimal(12, 4) not null");
			db.AlterColumnType("ProductRecipe", "TotalQuantityInSaleUnits", "decimal(12, 3) not null");

			var pkey = db.GetPrimaryKeyName("ProductRecipe");
			if (!string.IsNullOrEmpty(pkey))
			{
				// The old key is dropped because the new one spans five columns, and rows that are
				// exact duplicates must be removed before it can be created.
				db.DropConstraint("ProductRecipe", pkey);
			}

			// Numbers rows within groups that match on all five columns, keeps only idx 1 of each
			// group, then empties ProductRecipe and refills it. For example, two rows (1, 2, 0.5,
			// 0.5, 0.1) get idx 1 and 2, and only one survives. The select * fills the table
			// variable by position, so ProductRecipe must have exactly these five columns in this
			// order.
			db.ExecuteNonQuery(@"
declare @OtherProductRecipe Table
(
	ProductId int,
	IngredientId int,
	QuantityInSaleUnits decimal(12,3),
	TotalQuantityInSaleUnits decimal(12,3),
	ShrinkRate decimal(12,4),
	idx int
)

insert into @OtherProductRecipe 
	select *, 
		row_number() over(partition by ProductId, IngredientId, QuantityInSaleUnits, TotalQuantityInSaleUnits, ShrinkRate order by ProductId, IngredientId) as [idx]
	from ProductRecipe 

delete from @OtherProductRecipe where [idx] > 1

delete from ProductRecipe

insert into ProductRecipe 
	select ProductId, IngredientId, QuantityInSaleUnits, TotalQuantityInSaleUnits, ShrinkRate 
	from @OtherProductRecipe
");

			db.AddPrimaryKey("ProductRecipe",
				new string[] {
					"ProductId",
					"IngredientId",
					"QuantityInSaleUnits",
					"TotalQuantityInSaleUnits",
					"ShrinkRate"
				});
		}

		private void RemoveDesktopProfiles(IDBContext db)
		{
            db.RemoveColumn("Pos", "SearchMode");
			// The foreign key is dropped before its column, since SQL Server refuses to drop a
			// column that a constraint still uses.
			db.DropConstraint("Pos", "FK_Pos_DesktopActionDisplayProfileId_DisplayProfile");
			db.RemoveColumn("Pos", "DesktopActionDisplayProfileId");
			db.RemoveColumn("Pos", "LegacyPosType");

            // Action rows are matched to profiles through DisplayProfileId and deleted before the
            // profiles themselves, so no action row is left naming a removed profile.
            db.ExecuteNonQuery(@"delete x from DisplayProfileCommonAction x inner join DisplayProfile p on x.DisplayProfileId = p.Id where p.Type = 0");
            db.ExecuteNonQuery(@"delete x from DisplayProfileOtherAction x inner join DisplayProfile p on x.DisplayProfileId = p.Id where p.Type = 0");
            db.ExecuteNonQuery(@"delete x from DisplayProfileQuickAction x inner join DisplayProfile p on x.DisplayProfileId = p.Id where p.Type = 0");
            db.ExecuteNonQuery(@"delete x from DisplayProfileSelectLocationAction x inner join DisplayProfile p on x.DisplayProfileId = p.Id where p.Type = 0");

			db.ExecuteNonQuery(@"delete from DisplayProfile where [Type] = 0");
			// Runs after the Type 0 delete. If it ran earlier, the rows renumbered from 3 to 0
			// would be deleted too.
			db.ExecuteNonQuery(@"update DisplayProfile set [Type] = 0 where [Type] = 3");
		}
	}
}
