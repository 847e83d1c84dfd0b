/*
 * Selects products by a category id rather than by text. The flag here is named ExcludeRecipeAuto,
 * not IgnoreRecipeAuto as in the text searches; it starts false and CategoryId starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsForStockByCategoryIdRequest : AbstractMessage
    {
        #region Properties

        public int CategoryId { get; set; }
        public bool ExcludeRecipeAuto { get; set; }
        #endregion

        #region Constructors

        public SearchProductsForStockByCategoryIdRequest()
        {
            CategoryId = 0;
            ExcludeRecipeAuto = false;
        }

        #endregion
    }
}
