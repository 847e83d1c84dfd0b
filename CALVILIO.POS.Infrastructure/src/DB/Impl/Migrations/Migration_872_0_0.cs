namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_872_0_0 : Migration
    {
        /// <summary>
        /// Determina si esta migration ha sido ejecutada.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Always runs. Re-altering a column to the same type is harmless, but it fails if any
            // existing value does not fit DECIMAL(19,5) or if any value is NULL.
            return false;
        }

        /// <summary>
        /// Aplica la migration.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            FixScaleSaleItemColumns(db);
        }

		private void FixScaleSaleItemColumns(IDBContext db)
		{
			db.ExecuteNonQuery("ALTER TABLE ScaleSaleItem ALTER COLUMN UnitPrice DECIMAL(19,5) NOT NULL");
			db.ExecuteNonQuery("ALTER TABLE ScaleSaleItem ALTER COLUMN Quantity DECIMAL(19,5) NOT NULL");
		}
	}
}
