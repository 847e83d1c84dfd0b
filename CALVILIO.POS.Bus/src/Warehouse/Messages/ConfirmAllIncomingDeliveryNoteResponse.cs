using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response of confirms a serie of IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("Errors.Length = {Errors.Length}")]
    [TypeScriptMessage]
    public class ConfirmAllIncomingDeliveryNoteResponse : AbstractMessage
    {
        /// <summary>
        /// Unconfirmed incoming delivery notes because of errors
        /// </summary>
        public PurchaseDocumentErrorDTO[] Errors { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmAllIncomingDeliveryNoteResponse()
        {
            // Each entry is a note left unconfirmed; an empty array means no note failed, and it
            // keeps Errors.Length readable.
            Errors = [];
        }
    }
}
