using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to get the confirm a purchase order
    /// </summary>
    [DebuggerDisplay("Data = {Data}")]
    [TypeScriptMessage]
    public class ConfirmPurchaseOrderResponse : AbstractMessage
    {
        /// <summary>
        /// The confirmed PurchaseOrderForEditionDTO
        /// </summary>
        public PurchaseOrderForEditionDTO Data { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmPurchaseOrderResponse()
        {
            // Starts as an empty order rather than null, so the response always serializes with a
            // Data object before the handler fills it.
            Data = new PurchaseOrderForEditionDTO();
        }
    }
}
