/*
 * Holds LotInListDTO items in Lots, the same shape as the other two lot search responses. The
 * array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsWithStockInWarehouseResponse : AbstractMessage
    {
        #region Properties

        public LotInListDTO[] Lots { get; set; }

        #endregion

        #region Constructors

        public SearchLotsWithStockInWarehouseResponse()
        {
            Lots = new LotInListDTO[0];
        }

        #endregion
    }
}
