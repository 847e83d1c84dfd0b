using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create restock proposal
    /// </summary>
    [DebuggerDisplay("Order = {Order}")]
    [TypeScriptMessage]
    public class CreateRestockProposalRequest : AbstractMessage
    {
        /// <summary>
        /// Purchase order
        /// </summary>
        public PurchaseOrderForEditionDTO Order { get; set; }


        /// <summary>
        /// Flag that represents if we need to include all products with min-max or just the available ones
        /// </summary>
        public bool IncludeAllProducts { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalRequest()
        {
            // The order starts as an empty object rather than null, so the request always
            // serializes with an Order value.
            Order = new();
            // Off unless the caller asks, so by default the proposal is made from the available
            // products only, not every product with a min-max.
            IncludeAllProducts = false;
        }
    }
}
