using System.Linq;

namespace CALVILIO.POS.Reports
{
    public partial class ProductPurchasesAndSalesReportBuilder
    {
        /// <summary>
        /// A row is selected when one of its categories is among the selected ones; a selected id
        /// of 0 stands for "no category" and selects the rows that have none.
        /// </summary>
        private static bool IsCategorySelected(int[] rowCategoryIds, int[] selectedCategoryIds)
        {
            if(selectedCategoryIds.Contains(0) && rowCategoryIds.Length == 0)
                return true;

            return rowCategoryIds.Any(selectedCategoryIds.Contains);
        }
    }
}
