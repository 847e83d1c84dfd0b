using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response with the result of checking if a set of incoming delivery notes can be invoiced together (or added to an already existing invoice)
    /// </summary>
    [DebuggerDisplay("CanBeInvoiced = {CanBeInvoiced}")]
    [TypeScriptMessage]
    public class CanIncomingDeliveryNotesBeInvoicedTogetherResponse : AbstractMessage
    {
        /// <summary>
        /// Whether the delivery notes can be invoiced together
        /// </summary>
        public bool CanBeInvoiced { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CanIncomingDeliveryNotesBeInvoicedTogetherResponse()
        {
            // Starts as false, so a response the handler never sets reports that the notes cannot
            // be invoiced together.
            CanBeInvoiced = false;
        }
    }
}
