/*
 * Has the same fields as SearchLotsRequest plus WarehouseId, and like SearchLotsRequest it also
 * implements IHubClientToHubMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsWithStockInWarehouseRequest : AbstractMessage, IHubClientToHubMessage
    {
        #region Properties

        public string NumberPattern { get; set; }
        public int? ProductId { get; set; }
        public bool ExactMatch { get; set; }
        public int WarehouseId { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// ProductId is nullable but starts at 0. NumberPattern starts empty, ExactMatch false and
        /// WarehouseId 0.
        /// </summary>
        public SearchLotsWithStockInWarehouseRequest()
        {
            NumberPattern = "";
            ProductId = 0;
            ExactMatch = false;
            WarehouseId = 0;
        }

        #endregion
    }
}
