using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to confirm a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("IncomingDeliveryNoteId = {IncomingDeliveryNoteId}, ForceCostPricesUpdate = {ForceCostPricesUpdate}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class ConfirmIncomingDeliveryNoteRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the IncomingDeliveryNote to confirm
        /// </summary>
        public int IncomingDeliveryNoteId { get; set; }


        /// <summary>
        /// Whether we need to force the products cost prices to be updated
        /// </summary>
        public bool ForceCostPricesUpdate { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmIncomingDeliveryNoteRequest()
        {
            // Zero is only the value before the caller sets the ID of the note to confirm.
            IncomingDeliveryNoteId = 0;
            // Stays off unless the caller asks to force the products' cost prices to be updated
            // when the note is confirmed.
            ForceCostPricesUpdate = false;
        }
    }
}
