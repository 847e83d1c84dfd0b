using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request for convert a purchase order to a incoming delivery note
    /// </summary>
    [DebuggerDisplay("PurchaseOrder = {PurchaseOrder}")]
    [TypeScriptMessage]
    public class ConvertPurchaseOrderToIncomingDeliveryNoteRequest : AbstractMessage
    {
        /// <summary>
        /// Purchase order to load
        /// </summary>
        public PurchaseOrderForEditionDTO PurchaseOrder { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConvertPurchaseOrderToIncomingDeliveryNoteRequest()
        {
            // The order travels as a full object rather than an ID; it starts empty so the request
            // always serializes with a PurchaseOrder value.
            PurchaseOrder = new();
        }
    }
}
