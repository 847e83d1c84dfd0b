/*
 * Removes duplicate ProductDataSheet rows so that each product keeps only its highest-Id sheet.
 * HasBeenApplied always returns false.
 */
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_506_0_0: Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            // Example: sheets 9, 7 and 4 for one product get positions 1, 2 and 3, so 7 and 4 are
            // deleted.
            db.ExecuteNonQuery(@"
WITH temp AS (
  SELECT Id, ProductId, row_number() OVER(PARTITION BY ProductId ORDER BY Id desc) position
  FROM ProductDataSheet 
)

delete from ProductDataSheet  where Id in (select Id from temp where position > 1)
");
        }
    }
}
