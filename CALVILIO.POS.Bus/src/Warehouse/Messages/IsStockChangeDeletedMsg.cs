/*
 * Asks whether a stock change, named by its id, is deleted; the response answers with one flag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class IsStockChangeDeletedRequest : AbstractMessage
    {
        #region Constructors

        public IsStockChangeDeletedRequest()
        {
            // Stays 0 until the caller sets it.
            StockChangeId = 0;
        }

        #endregion

        #region Members

        public int StockChangeId { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class IsStockChangeDeletedResponse : AbstractMessage
    {
        #region Constructors

        public IsStockChangeDeletedResponse()
        {
            // Starts false, so an unfilled response reads as not deleted.
            IsDeleted = false;
        }

        #endregion

        #region Members

        public bool IsDeleted { get; set; }

        #endregion
    }
}
