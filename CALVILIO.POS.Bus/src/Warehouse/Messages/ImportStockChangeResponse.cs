/*
 * Returns StockChangeLineForEditionDTO items in Lines, the same line type that
 * ReceiveStockChangeRequest carries. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ImportStockChangeResponse : AbstractMessage
    {
        #region Properties

        public StockChangeLineForEditionDTO[] Lines { get; set; }

        #endregion

        #region Constructors

        public ImportStockChangeResponse()
        {
            Lines = new StockChangeLineForEditionDTO[0];
        }

        #endregion
    }
}
