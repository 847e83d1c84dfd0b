using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to know if a set of incoming delivery notes can be invoiced together (or added to an already existing invoice)
    /// </summary>
    [DebuggerDisplay("InvoiceId = {InvoiceId}, NoteIds.Length = {NoteIds.Length}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class CanIncomingDeliveryNotesBeInvoicedTogetherRequest : AbstractMessage
    {
        /// <summary>
        /// The ID of the invoice in case the delivery notes are going to be added to an already existing invoice. The invoice can contain delivery notes itself. In that case the delivery notes contained in the invoice are ignored on the check (only the of the NoteIds field are checked) 
        /// </summary>
        public int? InvoiceId { get; set; }

        /// <summary>
        /// The IDs of the incoming delivery notes
        /// </summary>
        public int[] NoteIds { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CanIncomingDeliveryNotesBeInvoicedTogetherRequest()
        {
            // Null means the notes are checked for a new invoice. With an ID, the notes already on
            // that invoice are left out of the check; only NoteIds are checked.
            InvoiceId = null;
            // An empty array rather than null keeps NoteIds.Length readable in the debugger
            // display when no notes are given.
            NoteIds = [];
        }
    }
}
