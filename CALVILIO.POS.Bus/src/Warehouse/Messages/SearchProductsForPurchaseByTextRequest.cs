/*
 * Adds a FilterBySupplier flag to the Text and optional SupplierId that the details variant also
 * carries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsForPurchaseByTextRequest : AbstractMessage
    {
        #region Properties

        public string Text { get; set; }
        public int? SupplierId { get; set; }
        public bool FilterBySupplier { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// SupplierId starts null and FilterBySupplier false. They are separate fields, so either
        /// can be set without the other.
        /// </summary>
        public SearchProductsForPurchaseByTextRequest()
        {
            Text = string.Empty;
            SupplierId = null;
            FilterBySupplier = false;
        }

        #endregion
    }
}
