/*
 * Response returning the stock change as a StockChangeForEditionDTO in Data, which is not null on
 * a fresh instance.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UndoSendStockChangeResponse : AbstractMessage
    {
        public UndoSendStockChangeResponse()
        {
            Data = new StockChangeForEditionDTO();
        }

        public StockChangeForEditionDTO Data { get; set; }
    }
}
