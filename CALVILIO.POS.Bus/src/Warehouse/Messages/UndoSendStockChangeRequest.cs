/*
 * Request naming by id the stock change whose send is to be undone. The id starts at zero.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UndoSendStockChangeRequest : AbstractMessage
    {
        public UndoSendStockChangeRequest()
        {
            StockChangeId = 0;
        }

        public int StockChangeId { get; set; }
    }
}
