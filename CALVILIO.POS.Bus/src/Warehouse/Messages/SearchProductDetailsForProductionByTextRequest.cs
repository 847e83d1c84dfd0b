/*
 * Sends search Text and a WarehouseId, with IsBlocking set to true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SearchProductDetailsForProductionByTextRequest : AbstractMessage
    {
        #region Properties

        public string Text { get; set; }
        public int WarehouseId { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only Text is set here; WarehouseId keeps the int default of 0.
        /// </summary>
        public SearchProductDetailsForProductionByTextRequest()
        {
            Text = string.Empty;
        }

        #endregion
    }
}
