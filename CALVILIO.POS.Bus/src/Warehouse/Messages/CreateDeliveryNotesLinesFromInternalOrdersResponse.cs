using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to create delivery notes lines from internal orders
    /// </summary>
    [DebuggerDisplay("DeliveryNoteFromInternalOrders = {DeliveryNoteFromInternalOrders}")]
    [TypeScriptMessage]
    public class CreateDeliveryNotesLinesFromInternalOrdersResponse : AbstractMessage
    {
        /// <summary>
        /// Resulting Delivery notes
        /// </summary>
        public DeliveryNoteFromInternalOrdersDTO DeliveryNoteFromInternalOrders { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateDeliveryNotesLinesFromInternalOrdersResponse()
        {
            // Starts as an empty object rather than null, so the response always serializes with a
            // DeliveryNoteFromInternalOrders value.
            DeliveryNoteFromInternalOrders = new();
        }
    }
}
