/*
 * Adds four scale tables, makes Product.PriceLookUpCode not null, and adds coupon validity dates,
 * a warehouse production cost policy, a kitchen printing flag on line cancellation reasons and a
 * ticket preview flag on Pos. It also turns the ticket minimum amount from a per-companion value
 * into a whole-ticket value. Up runs each step once in a fixed order. Every scale table is created
 * before its foreign keys, and each table those keys reference must already exist.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_700_0_0 : Migration
	{ 
		protected override bool HasBeenApplied(IDBContext db)
        {
            // ScaleCounter is the first table AddScaleSystem creates, so its presence marks this
            // migration as applied.
            return db.ExistsTable("ScaleCounter");
        }

        protected override void Up(IDBContext db)
        {
			AddScaleSystem(db);
			FixExistingNullableColumns(db);
			AddDateRangeToCoupon(db);
			AddProductionPolicyToWarehouse(db);
			AddPrintInKitchenPrinterToLineCancellationReason(db);
			AddShowTicketPreviewBeforePrintToPos(db);
			AddMinTicketRequiredAmount(db);
        }

		/// <summary>
		/// The rename runs before the update, so the update statement refers to the new
		/// MinRequiredAmount name.
		/// </summary>
		private void AddMinTicketRequiredAmount(IDBContext db)
		{
			db.RenameColumn("Ticket", "MinTableCompanionAmount", "MinRequiredAmount");
			// The old value was per companion, the new one is for the whole ticket: 10 with 3
			// companions becomes 30; tickets with null TableCompanions keep the old value.
			db.ExecuteNonQuery("update Ticket set MinRequiredAmount = MinRequiredAmount * TableCompanions where TableCompanions is not null");
		}

		private void AddShowTicketPreviewBeforePrintToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "ShowTicketPreviewBeforePrint", "bit", 0);
		}

		private void AddProductionPolicyToWarehouse(IDBContext db)
		{
			// Existing warehouses get ProductionCostPricePolicy.ProductionCost, stored as an int,
			// as their policy.
			db.AddNotNullColumn("Warehouse", "ProductionCostPricePolicy", "int", ProductionCostPricePolicy.ProductionCost);
		}

		private void AddScaleSystem(IDBContext db)
		{
			// The unique key on DeletionDate and Name lets a name be reused once older rows carry
			// a deletion date. SQL Server treats nulls as equal in unique constraints, so only one
			// row per name can have a null DeletionDate.
			db.ExecuteNonQuery(
@"
CREATE TABLE [ScaleCounter](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[DeletionDate] [datetime] NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Number] [int] NOT NULL,
	[KeyTables] [int] NOT NULL,
	[KeyTableRows] [int] NOT NULL,
	[KeyTableColumns] [int] NOT NULL,
	[ScaleCount] [int] NOT NULL,
	[WorkplaceId] [int] NOT NULL,
	[CategoryId] [int] NOT NULL,
	[PriceListId] [int] NOT NULL,
PRIMARY KEY CLUSTERED ([Id] ASC),
UNIQUE NONCLUSTERED ([DeletionDate] ASC,[Name] ASC)
)");

			// Each foreign key is added after its table exists. The arguments are the constraint
			// name, the child table and column, then the referenced table.
			db.AddForeignKey("FK_ScaleCounter_CategoryId_Category", "ScaleCounter", "CategoryId", "Category");
			db.AddForeignKey("FK_ScaleCounter_PriceListId_PriceList", "ScaleCounter", "PriceListId", "PriceList");
			db.AddForeignKey("FK_ScaleCounter_WorkplaceId_Workplace", "ScaleCounter", "WorkplaceId", "Workplace");

			// The primary key spans all five columns, so one key position (counter 1, table 0, row
			// 2, column 3) can list sale formats 7 and 8, but never format 7 twice.
			db.ExecuteNonQuery(
@"
CREATE TABLE [ScaleKey](
	[ScaleCounterId] [int] NOT NULL,
	[Table] [int] NOT NULL,
	[Row] [int] NOT NULL,
	[Column] [int] NOT NULL,
	[SaleFormatId] [int] NOT NULL,
PRIMARY KEY 
(
	[ScaleCounterId] ASC,
	[Table] ASC,
	[Row] ASC,
	[Column] ASC,
	[SaleFormatId] ASC
))");

			db.AddForeignKey("FK_ScaleKey_SaleFormatId_SaleFormat", "ScaleKey", "SaleFormatId", "SaleFormat");
			db.AddForeignKey("FK_ScaleKey_ScaleCounterId_ScaleCounter", "ScaleKey", "ScaleCounterId", "ScaleCounter");

			// Ticket, scale, user and PLU are kept as plain text. Only WorkplaceId is tied to
			// another table, and HasBeenRead has no default, so every insert must supply it.
			db.ExecuteNonQuery(
@"
CREATE TABLE [ScaleSaleItem](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Ticket] [nvarchar](30) NOT NULL,
	[Scale] [nvarchar](30) NOT NULL,
	[User] [nvarchar](30) NOT NULL,
	[CreationDate] [datetime] NOT NULL,
	[PLU] [nvarchar](30) NOT NULL,
	[SaleFormatName] [nvarchar](120) NOT NULL,
	[UnitPrice] [decimal](19, 5) NOT NULL,
	[Quantity] [decimal](19, 5) NOT NULL,
	[HasBeenRead] [bit] NOT NULL,
	[WorkplaceId] [int] NOT NULL,
PRIMARY KEY ([Id]))
");

			db.AddForeignKey("FK_ScaleSaleItem_WorkplaceId_Workplace", "ScaleSaleItem", "WorkplaceId", "Workplace");

			// There is one row per counter, section and family, so the same family may appear
			// under several sections.
			db.ExecuteNonQuery(@"
CREATE TABLE [ScaleSection](
	[ScaleCounterId] [int] NOT NULL,
	[Section] [nvarchar](50) NOT NULL,
	[FamilyId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[ScaleCounterId] ASC,
	[Section] ASC,
	[FamilyId] ASC
))");

			db.AddForeignKey("FK_ScaleSection_FamilyId_Family", "ScaleSection", "FamilyId", "Family");
			db.AddForeignKey("FK_ScaleSection_ScaleCounterId_ScaleCounter", "ScaleSection", "ScaleCounterId", "ScaleCounter");
		}

		private void FixExistingNullableColumns(IDBContext db)
		{
			// Nulls must be replaced before the column becomes not null, or the type change fails
			// on existing rows.
			db.ExecuteNonQuery(@"update Product set PriceLookUpCode = '' where PriceLookUpCode is null");
			db.AlterColumnType("Product", "PriceLookUpCode", "nvarchar(14) not null");
		}

		private void AddDateRangeToCoupon(IDBContext db)
		{
			// Both dates are nullable, so existing coupons get no validity range.
			db.AddNullColumn("Coupon", "ValidFrom", "datetime");
			db.AddNullColumn("Coupon", "ValidTo", "datetime");
		}

		private void AddPrintInKitchenPrinterToLineCancellationReason(IDBContext db)
		{
			// The true default sets PrintInKitckenPrinter on every existing reason.
			db.AddNotNullColumn("LineCancellationReason", "PrintInKitckenPrinter", "bit", true);
		}
	}
}
