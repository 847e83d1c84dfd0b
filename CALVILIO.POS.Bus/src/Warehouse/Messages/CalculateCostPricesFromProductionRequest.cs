using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to calculate the product cost prices from a production document
    /// </summary>
    [DebuggerDisplay("Production = {Production}, Policy = {Policy}")]
    [TypeScriptMessage]
    public class CalculateCostPricesFromProductionRequest : AbstractMessage
    {
        /// <summary>
        /// The production
        /// </summary>
        public ProductionForEditionDTO Production { get; set; }

        /// <summary>
        /// The price calculation policy
        /// </summary>
        public ProductionCostPricePolicy Policy { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateCostPricesFromProductionRequest()
        {
            // The production starts as an empty object rather than null, so the request always
            // serializes with a Production value.
            Production = new();
            // None is the policy used when the caller does not choose one; set Policy explicitly
            // for any other calculation.
            Policy = ProductionCostPricePolicy.ProductionCost;
        }
    }
}
