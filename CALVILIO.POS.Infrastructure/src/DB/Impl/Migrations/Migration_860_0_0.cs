/*
 * Creates the InternalSupplier and InternalCustomer tables with their foreign keys, and adds
 * columns to Pos, Product and Ticket. HasBeenApplied checks only for InternalSupplier, which is
 * the first table Up creates.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_860_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("InternalSupplier");
        }

		protected override void Up(IDBContext db)
		{
			AddInternalSupplier(db);
			AddInternalCustomer(db);
			AddEnableApplyOffersToTicket(db);
			AddInternalOrderConfigurationToProduct(db);
			AddDefaultInitialAmountToPos(db);
		}

		private void AddDefaultInitialAmountToPos(IDBContext db)
		{
			// DefaultInitialAmount is added nullable and then set to 0 on every existing row.
			// NextInitialAmount is added not-null with 0 passed as its value.
			db.AddNullColumn("Pos", "DefaultInitialAmount", "decimal(12,3)");
			db.AddNotNullColumn("Pos", "NextInitialAmount", "decimal(12,3)", 0m);
			db.ExecuteNonQuery("UPDATE Pos SET DefaultInitialAmount = 0");
		}

		private void AddInternalOrderConfigurationToProduct(IDBContext db)
		{
			db.AddNotNullColumn("Product", "IsEnabledForInternalOrders", "bit", 0);
			db.AddNotNullColumn("Product", "CanBePurchased", "bit", 0);
			// CanBePurchased becomes 1 only for products whose Origin is 1; the subquery joins
			// Product to itself by Id just to read the same row's Origin.
			db.ExecuteNonQuery("update Product set CanBePurchased = (select case Origin when 1 then 1 else 0 end from Product p where p.Id = Product.Id)");
		}

		private void AddEnableApplyOffersToTicket(IDBContext db)
		{
			db.AddNotNullColumn("Ticket", "EnableOffers", "bit", 1);
		}

		private void AddInternalCustomer(IDBContext db)
		{
			// The unique key pairs WarehouseId with DeletionDate. A warehouse may have several
			// deleted rows with different deletion dates, but because SQL Server unique
			// constraints treat NULLs as equal, it may have only one row whose DeletionDate is
			// null.
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[InternalCustomer](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[DeletionDate] [datetime] NULL,
	[WarehouseId] [int] NOT NULL,
	[CustomerId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
), CONSTRAINT [UQ_WarehouseId] UNIQUE NONCLUSTERED 
(
	[WarehouseId] ASC,
	[DeletionDate] ASC
)
)");

			db.AddForeignKey("FK_InternalCustomer_WarehouseId_Warehouse", "InternalCustomer", "WarehouseId", "Warehouse");
			db.AddForeignKey("FK_InternalCustomer_CustomerId_Customer", "InternalCustomer", "CustomerId", "Customer");
		}

		private void AddInternalSupplier(IDBContext db)
        {
            // Uses the same uniqueness scheme keyed by SupplierId. PriceListId and SaleCenterId
            // are nullable, and only PriceListId gets a foreign key below.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[InternalSupplier](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[WorkplaceId] [int] NOT NULL,
	[SupplierId] [int] NOT NULL,
	[PosId] [int] NOT NULL,
	[UserId] [int] NOT NULL,
	[PriceListId] [int] NULL,
	[SaleCenterId] [int] NULL,
	[SaleCenterName] [nvarchar](120) NULL,
	[SaleLocationName] [nvarchar](120) NULL,
	[DeletionDate] [datetime] NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
),
CONSTRAINT [UQ_SupplierId] UNIQUE NONCLUSTERED 
(
	[SupplierId] ASC ,
	[DeletionDate] ASC
)
)
");

            db.AddForeignKey("FK_InternalSupplier_WorkplaceId_Workplace", "InternalSupplier", "WorkplaceId", "Workplace");
            db.AddForeignKey("FK_InternalSupplier_SupplierId_Supplier", "InternalSupplier", "SupplierId", "Supplier");
            db.AddForeignKey("FK_InternalSupplier_PosId_Pos", "InternalSupplier", "PosId", "Pos");
            db.AddForeignKey("FK_InternalSupplier_UserId_User", "InternalSupplier", "UserId", "User");
            db.AddForeignKey("FK_InternalSupplier_PriceListId_PriceList", "InternalSupplier", "PriceListId", "PriceList");
        }
    }
}
