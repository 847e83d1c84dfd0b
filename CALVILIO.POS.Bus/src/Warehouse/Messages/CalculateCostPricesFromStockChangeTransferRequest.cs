using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to calculate the product cost prices from a stock change transfer document
    /// </summary>
    [DebuggerDisplay("StockChange = {StockChange}, Policy = {Policy}")]
    [TypeScriptMessage]
    public class CalculateCostPricesFromStockChangeTransferRequest : AbstractMessage
    {
        /// <summary>
        /// The stock change
        /// </summary>
        public StockChangeForEditionDTO StockChange { get; set; }

        /// <summary>
        /// The price calculation policy
        /// </summary>
        public TransferCostPricePolicy Policy { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateCostPricesFromStockChangeTransferRequest()
        {
            // SourceWarehouse is the policy used when the caller does not set one; set Policy
            // explicitly for any other calculation.
            Policy = TransferCostPricePolicy.OriginCostPrice;
            // The stock change starts as an empty object rather than null, so the request always
            // serializes with a StockChange value.
            StockChange = new();
        }
    }
}
