using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response of confirms a serie of purchase order.
    /// </summary>
    [DebuggerDisplay("Errors.Length = {Errors.Length}")]
    [TypeScriptMessage]
    public class ConfirmAllPurchaseOrderResponse : AbstractMessage
    {
        /// <summary>
        /// Unconfirmed purchase order because of errors
        /// </summary>
        public PurchaseDocumentErrorDTO[] Errors { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmAllPurchaseOrderResponse()
        {
            // Each entry is an order left unconfirmed; an empty array means no order failed, and
            // it keeps Errors.Length readable.
            Errors = [];
        }
    }
}
