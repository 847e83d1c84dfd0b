
/*
 * Drops one foreign key from the Product table, whose name is looked up at run time, and adds a
 * non-null bit column ShowTime to CustomTemplate with existing rows set to 1. HasBeenApplied
 * checks for ShowTime.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_3_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("CustomTemplate", "ShowTime");
        }

        /// <summary>
        /// The query selects foreign key constraints on product whose third character is not an
        /// underscore.
        /// </summary>
        private const string sqlGetStockInfoToProductForeignKeyName =
            @"select constraint_name
from information_schema.table_constraints
where 
	table_name = 'product' and constraint_type = 'FOREIGN KEY'
	and substring(constraint_name, 3, 1) <> '_'";

        private static string GetStockInfoToProductForeignKeyName(IDBContext db)
        {
            // ExecuteScalar returns only the first column of the first row, so at most one
            // constraint is dropped even if several match. Convert.ToString turns a null or DBNull
            // result into an empty string.
            return global::System.Convert.ToString(db.ExecuteScalar(sqlGetStockInfoToProductForeignKeyName));
        }

        protected override void Up(IDBContext db)
        {
            RemoveForeignKeyFromProduct(db);
            AddShowTimeToCustomTemplate(db);
        }

        private void RemoveForeignKeyFromProduct(IDBContext db)
        {
            string stockInfoToProductForeignKeyName = GetStockInfoToProductForeignKeyName(db);
            // An empty name means no matching constraint was found, and nothing is dropped.
            if (!string.IsNullOrEmpty(stockInfoToProductForeignKeyName))
            {
                db.DropConstraint("Product", stockInfoToProductForeignKeyName);
            }
        }

        private void AddShowTimeToCustomTemplate(IDBContext db)
        {
            db.AddNotNullColumn("CustomTemplate", "ShowTime", "bit", 1);
        }
    }
}
