/*
 * Sets the 'P' sales-order series counter to the highest SalesOrder Number, or 0 when there are no
 * sales orders. HasBeenApplied treats the migration as applied once that counter is above zero.
 */
using System;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public class MiniMigration_27_0_0 : MiniMigration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return Convert.ToInt32(db.ExecuteScalar("select LastNumber from Serie where Name = 'P'")) > 0;
		}

		protected override void Up(IDBContext db)
		{
			FixSalesOrderSerie(db);
		}

		private void FixSalesOrderSerie(IDBContext db)
		{
			db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(Number) from SalesOrder), 0) 
where Name = 'P' and DocumentType = 5");
		}
	}
}
