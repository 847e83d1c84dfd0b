/*
 * Returns the stock change as a StockChangeForEditionDTO in Data, the same type
 * GetStockChangeAsPdfRequest sends. The constructor sets a new empty DTO.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ReceiveStockChangeResponse : AbstractMessage
    {
        #region Properties

        public StockChangeForEditionDTO Data { get; set; }


        #endregion

        #region Constructors

        public ReceiveStockChangeResponse()
        {
            Data = new StockChangeForEditionDTO();
        }

        #endregion
    }
}
