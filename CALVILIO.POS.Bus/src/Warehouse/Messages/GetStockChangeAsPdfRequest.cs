/*
 * Sends a full StockChangeForEditionDTO in StockChange instead of an id. The constructor sets it
 * to a new empty DTO, so it is not null on creation.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetStockChangeAsPdfRequest : AbstractMessage
    {
        #region Properties

        public StockChangeForEditionDTO StockChange { get; set; }

        #endregion

        #region Constructors

        public GetStockChangeAsPdfRequest()
        {
            StockChange = new StockChangeForEditionDTO();
        }

        #endregion
    }
}
