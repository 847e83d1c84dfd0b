/*
 * Refers to a stock change only by its id, which starts at 0. ReceiveStockChangeRequest, by
 * contrast, also carries a date, a reason, a mode and lines. IsBlocking is set to true.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SendStockChangeRequest : AbstractMessage
    {
        #region Properties
        
        public int StockChangeId { get; set; }

        #endregion

        #region Constructors

        public SendStockChangeRequest()
        {
            StockChangeId = 0;
        }

        #endregion
    }
}
