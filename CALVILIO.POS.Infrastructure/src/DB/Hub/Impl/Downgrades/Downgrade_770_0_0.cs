/*
 * Reverts a hub DataSet to the older schema by dropping data added later: columns from User,
 * PrintTemplate and Product, and the whole CategoryDataSheet table. ApplyTo runs four independent
 * steps. Each step returns without change when its table is missing, so a partial data set passes
 * through untouched.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_770_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveShowFreeLinesTextFromPrintTemplate(data);
            RemoveCategoryDataSheet(data);
            RemoveShelfPriceInfoFromProduct(data);
            RemoveAdditionalCardNumberFromUser(data);
        }

        private void RemoveAdditionalCardNumberFromUser(DataSet data)
        {
            if (!data.Tables.Contains("User"))
            {
                return;
            }

            data.RemoveColumn("User", "CardNumber2");
        }

        private void RemoveShowFreeLinesTextFromPrintTemplate(DataSet data)
        {
            if (!data.Tables.Contains("PrintTemplate"))
            {
                return;
            }

            // Both print template columns are dropped under the single table check above.
            data.RemoveColumn("PrintTemplate", "ShowFreeLinesText");
            data.RemoveColumn("PrintTemplate", "ShowDocumentLocation");
        }

        private void RemoveCategoryDataSheet(DataSet data)
        {
            if (!data.Tables.Contains("CategoryDataSheet"))
            {
                return;
            }

            data.RemoveTable("CategoryDataSheet");
        }

        private void RemoveShelfPriceInfoFromProduct(DataSet data)
        {
            if (!data.Tables.Contains("Product"))
            {
                return;
            }

            // All three shelf info columns go together, and the rest of each Product row stays as
            // it was.
            data.RemoveColumn("Product", "ShelfInfoReferenceUnits");
            data.RemoveColumn("Product", "ShelfInfoReferenceQuantity");
            data.RemoveColumn("Product", "ShelfInfoActualQuantity");
        }
    }
}
