/*
 * Adds a price look-up code and a direct sale flag to products, a current price list to each Pos,
 * scheduled price lists, and a SystemCloseOut table. HasBeenApplied looks for
 * Product.PriceLookUpCode, which the first step of Up creates. Each step issues its DDL and SQL
 * through the IDBContext passed in, in the order Up lists them.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// <seealso cref="CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini.MiniMigration_4_0_0"/>
    /// </summary>
    public class MiniMigration_4_0_0 : MiniMigration
    {
        /// <summary>
        /// Determines wheter the migration has been applied
        /// </summary>
        /// <param name="db">Database in which to check</param>
        /// <returns>True if the migration has been applied</returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // PriceLookUpCode is added by AddPLUCodeToProduct, the first step of Up.
            return db.ExistsColumn("Product", "PriceLookUpCode");
        }

        /// <summary>
        /// Applies the changes to the database.
        /// </summary>
        /// <param name="db">Database to which to apply the changes</param>
        protected override void Up(IDBContext db)
        {
            AddPLUCodeToProduct(db);
            AddIncludeSellButtonToProduct(db);
            AddCurrentPriceListToPos(db);
            AddPriceListScheduler(db);
            AddSystemCloseOutTable(db);
        }

        /// <summary>
        /// The number, business day, open date and opener are required, while the closer, close
        /// date, preview and all totals are nullable. Rows are keyed by Number, and no sequence is
        /// created for it.
        /// </summary>
        private static void AddSystemCloseOutTable(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table SystemCloseOut (
		Number INTEGER not null,
		BusinessDay TIMESTAMP not null,
		OpenDate TIMESTAMP not null,
		OpenerUserId INTEGER not null,
		CloserUserId INTEGER,
		CloseDate TIMESTAMP,
		Preview BLOB SUB_TYPE 1,
		TotalNetAmount DECIMAL(12, 3),
		TotalGrossAmount DECIMAL(12, 3),
		TotalSurchargeAmount DECIMAL(12, 3),
		TotalTaxAmount DECIMAL(12, 3),
		TicketFirstNumber INTEGER,
		TicketLastNumber INTEGER,
		TicketCount INTEGER,
		TicketNetAmount DECIMAL(12, 3),
		RefundFirstNumber INTEGER,
		RefundLastNumber INTEGER,
		RefundCount INTEGER,
		RefundNetAmount DECIMAL(12, 3),
		primary key (Number)
    )
");
            // User is quoted because it is a reserved word in Firebird SQL.
            db.AddForeignKey("FK_SystemCloseOut_CloserUserId_User".ToFirebirdForeignKey(), "SystemCloseOut", "CloserUserId", "\"User\"");
            db.AddForeignKey("FK_SystemCloseOut_OpenerUserId_User".ToFirebirdForeignKey(), "SystemCloseOut", "OpenerUserId", "\"User\"");
        }

        private static void AddPLUCodeToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "PriceLookUpCode", "varchar(14)");
        }

        private static void AddIncludeSellButtonToProduct(IDBContext db)
        {
            // Existing products start with UseAsDirectSale false.
            db.AddNotNullColumn("Product", "UseAsDirectSale", "SMALLINT", false);
        }

        private static void AddCurrentPriceListToPos(IDBContext db)
        {
            db.AddNullColumn("Pos", "CurrentPriceListId", "int");
            db.AddForeignKey("FK_Pos_CurrentPriceListId_PriceList".ToFirebirdForeignKey(), "Pos", "CurrentPriceListId", "PriceList");
            // The new column is filled from DefaultPriceListId, so each Pos starts on its default
            // price list.
            db.ExecuteNonQuery("update Pos set CurrentPriceListId = DefaultPriceListId");
        }
        
        private static void AddPriceListScheduler(IDBContext db)
        {
            // Start and End are quoted because they are reserved words; PosId and PriceListId are
            // nullable.
            db.ExecuteNonQuery(@"  
create table PriceListSchedule (
       Id INTEGER not null,
       ""Start"" TIMESTAMP not null,
       ""End"" TIMESTAMP not null,
       PosId INTEGER,
       PriceListId INTEGER,
       Monday SMALLINT not null,
       Tuesday SMALLINT not null,
       Wednesday SMALLINT not null,
       Thursday SMALLINT not null,
       Friday SMALLINT not null,
       Saturday SMALLINT not null,
       Sunday SMALLINT not null,
       primary key (Id)
    )");
            // The quoted upper-case name equals the name Firebird stores for an unquoted
            // sqPriceListSchedule.
            db.ExecuteNonQuery(@"CREATE GENERATOR ""SQPRICELISTSCHEDULE""");
            db.AddForeignKey("FK_PriceListSchedule_PosId_Pos".ToFirebirdForeignKey(), "PriceListSchedule", "PosId", "Pos");
            db.AddForeignKey("FK_PriceListSchedule_PriceListId_PriceList".ToFirebirdForeignKey(), "PriceListSchedule", "PriceListId", "PriceList");
        }
    }
}
