using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to confirm a purchase order
    /// </summary>
    [DebuggerDisplay("PurchaseOrderId = {PurchaseOrderId}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class ConfirmPurchaseOrderRequest : AbstractMessage
    {
        /// <summary>
        /// Purchase order to confirm
        /// </summary>
        public int PurchaseOrderId { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmPurchaseOrderRequest()
        {
            // Zero is only the value before the caller sets the ID; the request is blocking, so
            // the caller waits for the reply.
            PurchaseOrderId = 0;
        }
    }
}
