/*
 * Returns lots as LotInListDTO items in Lots. The constructor sets an empty array, so a reply
 * without results has zero elements.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsWithStockInCurrentPosResponse : AbstractMessage
    {
        #region Properties

        public LotInListDTO[] Lots { get; set; }

        #endregion

        #region Constructors

        public SearchLotsWithStockInCurrentPosResponse()
        {
            Lots = new LotInListDTO[0];
        }

        #endregion
    }
}
