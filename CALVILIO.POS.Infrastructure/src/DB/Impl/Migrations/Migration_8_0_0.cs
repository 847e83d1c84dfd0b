/*
 * Creates the SystemCloseOut table, keyed by Number, with foreign keys to User for the opener and
 * closer. It then seeds a first close-out from the Pos rows. Creating the table must come before
 * the seed insert, and the insert depends on the BusinessDay alignment that runs just before it.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_8_0_0 : Migration
    {
        /// <summary>
        /// Determina si esta migration ha sido ejecutada.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("SystemCloseOut");
        }

        /// <summary>
        /// Aplica la migration.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            AddSystemCloseOutTable(db);
            AddInitialSystemCloseOut(db);
        }

        private static void AddSystemCloseOutTable(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table SystemCloseOut (
       Number INT not null,
       BusinessDay DATETIME not null,
       OpenDate DATETIME not null,
       OpenerUserId INT not null,
       CloserUserId INT null,
       CloseDate DATETIME null,
       Preview TEXT null,
	   TotalNetAmount DECIMAL(12, 3) null,
       TotalGrossAmount DECIMAL(12, 3) null,
       TotalSurchargeAmount DECIMAL(12, 3) null,
       TotalTaxAmount DECIMAL(12, 3) null,
       TicketFirstNumber INT null,
       TicketLastNumber INT null,
       TicketCount INT null,
       TicketNetAmount DECIMAL(12, 3) null,
       RefundFirstNumber INT null,
       RefundLastNumber INT null,
       RefundCount INT null,
       RefundNetAmount DECIMAL(12, 3) null,
       primary key (Number)
    )
");
            db.AddForeignKey("FK_SystemCloseOut_CloserUserId_User", "SystemCloseOut", "CloserUserId", "User");
            db.AddForeignKey("FK_SystemCloseOut_OpenerUserId_User", "SystemCloseOut", "OpenerUserId", "User");
        }

        /// <summary>
        /// Migra los datos del Business Day original a la nueva tabla 
        /// Pone el mismo Business Day en todas las pos y migra la primera
        /// </summary>
        /// <param name="db"></param>
        private static void AddInitialSystemCloseOut(IDBContext db)
        {
			// Every Pos with a business day gets the latest one, so days D1 < D2 both become D2;
			// Pos rows with a null BusinessDay stay null.
			db.ExecuteNonQuery(@"
				update Pos 
				set BusinessDay = (select top(1) BusinessDay from Pos where BusinessDay is not null order by BusinessDay DESC)
				where BusinessDay is not null");

			// Seeds close-out number 1 from a single Pos. After the alignment all business days
			// are equal, so the ordering picks the earliest OpenDate. If no Pos has a business
			// day, nothing is inserted. CloserUserId and all totals stay null.
			db.ExecuteNonQuery(@"
				insert into SystemCloseOut(Number, BusinessDay, OpenDate, OpenerUserId)
				select top(1) 1, BusinessDay, OpenDate, OpenerUserId 
				from Pos 
				where BusinessDay is not null 
				order by BusinessDay DESC, OpenDate ASC
			");
        }
    }
}
