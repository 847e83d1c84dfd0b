/*
 * Names a stock change by id and sends a reception date, a reason, a StockChangeFixMode and lines.
 * IsBlocking is set to true.
 */
using System;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ReceiveStockChangeRequest : AbstractMessage
    {
        #region Properties
        
        public int StockChangeId { get; set; }
        public DateTime ReceptionDate { get; set; }
        public string Reason { get; set; }
        public StockChangeFixMode FixMode { get; set; }
        public StockChangeLineForEditionDTO[] Lines { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// ReceptionDate takes DateTime.Now, the local time when the object is built rather than
        /// when it is handled. FixMode defaults to UpdateQuantities and Lines to an empty array.
        /// </summary>
        public ReceiveStockChangeRequest()
        {
            StockChangeId = 0;
            ReceptionDate = DateTime.Now;
            Reason = "";
            FixMode = StockChangeFixMode.UpdateQuantities;
            Lines = new StockChangeLineForEditionDTO[0];
        }

        #endregion
    }
}
