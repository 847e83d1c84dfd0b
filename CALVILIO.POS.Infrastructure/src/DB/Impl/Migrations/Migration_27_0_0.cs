/*
 * Sets LastNumber of series P with DocumentType 5 to the highest SalesOrder number, or 0 if there
 * is none. It counts as applied once LastNumber exceeds 0, and a missing P row reads as 0.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_27_0_0 : Migration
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
