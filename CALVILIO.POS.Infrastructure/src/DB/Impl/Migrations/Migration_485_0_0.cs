/*
 * Deletes soft-deleted product data sheets for products that have more than one sheet.
 */
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_485_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            DeleteRepeatedProductDataSheets(db);
        }

        private static void DeleteRepeatedProductDataSheets(IDBContext db)
        {
            // The count includes the deleted rows themselves. One active and one deleted sheet
            // loses the deleted one, two deleted sheets lose both, and a lone deleted sheet stays.
            db.ExecuteNonQuery(@"
DELETE FROM ProductDataSheet
WHERE Id IN (
	SELECT Id FROM ProductDataSheet pds1
		WHERE DeletionDate IS NOT NULL
		AND (SELECT COUNT(*) FROM ProductDataSheet pds2 WHERE pds1.ProductId = pds2.ProductId) > 1)
");
        }
    }
}
