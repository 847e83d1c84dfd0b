/*
 * Sends search Text and an optional SupplierId. SupplierId starts as null, unlike the lot
 * searches, whose nullable ProductId starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsDetailsForPurchaseByTextRequest : AbstractMessage
    {
        #region Properties

        public string Text { get; set; }
        public int? SupplierId { get; set; }

        #endregion

        #region Constructors

        public SearchProductsDetailsForPurchaseByTextRequest()
        {
            Text = string.Empty;
            SupplierId = null;
        }

        #endregion
    }
}
