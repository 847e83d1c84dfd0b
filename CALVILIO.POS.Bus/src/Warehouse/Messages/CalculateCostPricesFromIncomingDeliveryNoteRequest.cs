using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to calculate the product cost prices from an incoming delivery note
    /// </summary>
    [DebuggerDisplay("Note = {Note}, Policy = {Policy}")]
    [TypeScriptMessage]
    public class CalculateCostPricesFromIncomingDeliveryNoteRequest : AbstractMessage
    {
        /// <summary>
        /// The incoming delivery note
        /// </summary>
        public IncomingDeliveryNoteForEditionDTO Note { get; set; }

        /// <summary>
        /// The price calculation policy
        /// </summary>
        public PurchaseCostPricePolicy Policy { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateCostPricesFromIncomingDeliveryNoteRequest()
        {
            // DeliveryNoteLine is the policy used when the caller does not choose one; set Policy
            // explicitly to calculate cost prices any other way.
            Policy = PurchaseCostPricePolicy.PurchasePrice;
            // The note starts as an empty object rather than null, so the request always
            // serializes with a Note value.
            Note = new();
        }
    }
}
