using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response for convert a purchase order to a incoming delivery note
    /// </summary>
    [DebuggerDisplay("Note = {Note}")]
    [TypeScriptMessage]
    public class ConvertPurchaseOrderToIncomingDeliveryNoteResponse : AbstractMessage
    {
        /// <summary>
        /// Id of the purchase order loaded into the incoming delivery note
        /// </summary>
        public int PurchaseOrderId { get; set; }

        /// <summary>
        /// Incoming delivery note
        /// </summary>
        public IncomingDeliveryNoteForEditionDTO Note { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConvertPurchaseOrderToIncomingDeliveryNoteResponse()
        {
            // Identifies which purchase order was loaded into Note; zero is only the value before
            // the handler sets it.
            PurchaseOrderId = 0;
            // Starts as an empty note rather than null, so the response always serializes with a
            // Note object.
            Note = new();
        }
    }
}
