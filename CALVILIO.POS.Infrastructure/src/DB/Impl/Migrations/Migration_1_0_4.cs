/*
 * Drops a foreign key on Product whose name does not have an underscore as its third character, so
 * a name like FK_Product_X is never picked. Only the first name returned is used. A null or DBNull
 * result converts to an empty string, which HasBeenApplied counts as done.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_1_0_4 : Migration
	{
        private const string sqlGetStockInfoToProductForeignKeyName = @"select constraint_name
from information_schema.table_constraints
where 
	table_name = 'product' and constraint_type = 'FOREIGN KEY'
	and substring(constraint_name, 3, 1) <> '_'";

		protected override bool HasBeenApplied(IDBContext db)
		{
			return string.IsNullOrEmpty(GetStockInfoToProductForeignKeyName(db));
		}

        private static string GetStockInfoToProductForeignKeyName(IDBContext db)
        {
            return Convert.ToString(db.ExecuteScalar(sqlGetStockInfoToProductForeignKeyName));
        }

		protected override void Up(IDBContext db)
		{
			RemoveForeignKeyFromProduct(db);
		}

		private void RemoveForeignKeyFromProduct(IDBContext db)
		{   
			string name = Convert.ToString(db.ExecuteScalar(sqlGetStockInfoToProductForeignKeyName));

            db.DropConstraint("Product", name);
		}
	}
}
