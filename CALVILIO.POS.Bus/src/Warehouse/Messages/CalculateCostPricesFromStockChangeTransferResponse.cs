using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response with the calculated cost prices
    /// </summary>
    [DebuggerDisplay("CostPrices.Length = {CostPrices.Length}")]
    [TypeScriptMessage]
    public class CalculateCostPricesFromStockChangeTransferResponse : AbstractMessage
    {
        /// <summary>
        /// The cost prices
        /// </summary>
        public CalculatedCostPriceDTO[] CostPrices { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateCostPricesFromStockChangeTransferResponse()
        {
            // An empty array means no cost prices were calculated, and it keeps CostPrices.Length
            // readable for the debugger display.
            CostPrices = [];
        }
    }
}
