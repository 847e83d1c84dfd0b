/*
 * Connects ProductColumnsValidator and ProductRowValidator to TableLoader, using a table pattern
 * anchored only at its start, and builds each ProductRow directly from its DataRow.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Products
{
    public class ProductLoader : TableLoader<ProductRow>
    {
        public ProductLoader()
            : base(new ProductColumnsValidator(), new ProductRowValidator())
        {
        }

        protected override string TableRegexPattern => "^(product|articul|hoja1)";

        protected override ProductRow CreateRow(DataRow row) => new(row);
    }
}
