/*
 * Has the same shape as SearchProductForStockByTextRequest: search Text starting as string.Empty
 * and an IgnoreRecipeAuto flag starting false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsDetailsForStockByTextRequest : AbstractMessage
    {
        #region Properties

        public string Text { get; set; }
        public bool IgnoreRecipeAuto { get; set; }
        #endregion

        #region Constructors

        public SearchProductsDetailsForStockByTextRequest()
        {
            Text = string.Empty;
            IgnoreRecipeAuto = false;
        }

        #endregion
    }
}
