using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// <seealso cref="CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini.MiniMigration_5_0_0"/>
    /// </summary>
    public class MiniMigration_5_0_0 : MiniMigration
    {
        /// <summary>
        /// Determines wheter the migration has been applied
        /// </summary>
        /// <param name="db">Database in which to check</param>
        /// <returns>True if the migration has been applied</returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Applied means SystemCloseOut already has at least one row; on a database with no
            // open business day the insert adds nothing, so this check fails again on every run.
            return Convert.ToInt32(db.ExecuteScalar("select count(Number) from SystemCloseOut")) > 0;
        }

        /// <summary>
        /// Applies the changes to the database.
        /// </summary>
        /// <param name="db">Database to which to apply the changes</param>
        protected override void Up(IDBContext db)
        {
            AddInitialSystemCloseOut(db);
        }

        private static void AddInitialSystemCloseOut(IDBContext db)
        {
            // Copies the latest open business day, and the earliest opening of it, from the Pos rows
            // into close-out number 1; Number is the primary key, so only one row is copied.
            db.ExecuteNonQuery(@"
				insert into SystemCloseOut(Number, BusinessDay, OpenDate, OpenerUserId)
				select first 1 1, BusinessDay, OpenDate, OpenerUserId from Pos where BusinessDay is not null
				order by BusinessDay desc, OpenDate asc
			");
        }
    }
}
