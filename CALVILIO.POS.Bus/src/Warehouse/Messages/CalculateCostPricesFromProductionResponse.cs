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
    public class CalculateCostPricesFromProductionResponse : AbstractMessage
    {
        /// <summary>
        /// The cost prices
        /// </summary>
        public CalculatedCostPriceDTO[] CostPrices { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateCostPricesFromProductionResponse()
        {
            // An empty array means no cost prices were calculated, and it keeps CostPrices.Length
            // safe to read in the debugger display.
            CostPrices = [];
        }
    }
}
