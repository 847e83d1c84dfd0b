/*
 * Adds the ProductRegularSupplier link table, new Pos, Family and PriceListSchedule columns, and
 * removes refund columns from SystemCloseOut. The migration is marked applied by the table that
 * the first step creates. The other steps assume that table is absent, so a partly applied run is
 * not detected.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_10_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("ProductRegularSupplier");
        }

        protected override void Up(IDBContext db)
        {
            AddRegularSuppliersTable(db);
            AddDateRangeToPriceListSchedules(db);
            AddShowInPosToFamilyTable(db);
            AddAfterPrintActionToPosTable(db);
            AddMasterPrinter2ColumnsToPosTable(db);
            AddPrintTotalBalanceOnCloseDayToPosTable(db);
            RemoveRefundsColumnsFromSystemCloseOutsIfNeeded(db);
        }

        private static void RemoveRefundsColumnsFromSystemCloseOutsIfNeeded(IDBContext db)
        {
            // Each refund column is checked before removal, so databases missing some or all of
            // them still migrate.
            var refundColumns = new[] { "RefundFirstNumber", "RefundLastNumber", "RefundCount", "RefundNetAmount" };
            foreach (var c in refundColumns)
            {
                if (db.ExistsColumn("SystemCloseOut", c))
                {
                    db.RemoveColumn("SystemCloseOut", c);
                }
            }
        }

        private static void AddPrintTotalBalanceOnCloseDayToPosTable(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "PrintTotalBalanceOnCloseDay", "bit", false);
        }

        private static void AddMasterPrinter2ColumnsToPosTable(IDBContext db)
        {
            db.AddNullColumn("Pos", "MasterPrinter2Name", "nvarchar(120)");
            db.AddNullColumn("Pos", "IncludeBarInMaster2", "bit");
            db.AddNullColumn("Pos", "IncludeKitchenInMaster2", "bit");
            db.AddNullColumn("Pos", "IncludeWarmInMaster2", "bit");
            db.AddNullColumn("Pos", "IncludeColdInMaster2", "bit");
            db.AddNullColumn("Pos", "IncludeDessertInMaster2", "bit");
            // The new columns are created nullable and then set on every existing Pos row: master
            // printer 2 includes kitchen, warm, cold and dessert items but not bar items.
            db.ExecuteNonQuery(
@"
				update Pos set 
					IncludeBarInMaster2 = 0, 
					IncludeKitchenInMaster2 = 1,
					IncludeWarmInMaster2 = 1,
					IncludeColdInMaster2 = 1,
					IncludeDessertInMaster2 = 1");
        }

        private static void AddAfterPrintActionToPosTable(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "AfterPrintTicketAction", "INT", 0);
        }

        private static void AddShowInPosToFamilyTable(IDBContext db)
        {
            db.AddNotNullColumn("Family", "ShowInPos", "bit", true);
        }

        private static void AddDateRangeToPriceListSchedules(IDBContext db)
        {
            db.AddNotNullColumn("PriceListSchedule", "DateKind", "int", 0);
            // Existing schedules get DateKind 0 and the range 1 January 2000 to 31 December 2000
            // so the not-null columns have values.
            db.AddNotNullColumn("PriceListSchedule", "FromDate", "datetime", new DateTime(2000,1,1));
            db.AddNotNullColumn("PriceListSchedule", "ToDate", "datetime", new DateTime(2000,12,31));
        }

        private static void AddRegularSuppliersTable(IDBContext db)
        {
            // The composite primary key lets each product and supplier pair appear once. The
            // foreign keys are added after the table exists.
            db.ExecuteNonQuery(
@"
create table ProductRegularSupplier (
	ProductId INT not null,
	SupplierId INT not null,
	primary key (ProductId, SupplierId)
)");
            db.AddForeignKey("FK_ProductRegularSupplier_SupplierId_Supplier", "ProductRegularSupplier",
                             "SupplierId", "Supplier");
            db.AddForeignKey("FK_ProductRegularSupplier_ProductId_Product", "ProductRegularSupplier", "ProductId",
                             "Product");
        }
    }
}
