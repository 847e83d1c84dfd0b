using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to confirm a serie of purchase order.
    /// </summary>
    [DebuggerDisplay("PurchaseOrderIds.Length = {PurchaseOrderIds.Length}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class ConfirmAllPurchaseOrderRequest : AbstractMessage
    {
        /// <summary>
        /// IDs of the purchase order to confirm
        /// </summary>
        public int[] PurchaseOrderIds { get; set; }

        /// <summary>
        /// Whether we need to send an email to the supplier
        /// </summary>
        public bool SendEmail { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmAllPurchaseOrderRequest()
        {
            // An empty array rather than null keeps PurchaseOrderIds.Length readable in the
            // debugger display when no IDs are given.
            PurchaseOrderIds = [];
            // Off unless the caller asks, so by default the supplier is not sent an email when the
            // orders are confirmed.
            SendEmail = false;
        }
    }
}
