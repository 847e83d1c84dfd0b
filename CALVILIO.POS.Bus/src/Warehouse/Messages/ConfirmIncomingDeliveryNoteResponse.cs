using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response of confirms a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("Data = {Data}")]
    [TypeScriptMessage]
    public class ConfirmIncomingDeliveryNoteResponse : AbstractMessage
    {
        /// <summary>
        /// The confirmed IncomingDeliveryNote
        /// </summary>
        public IncomingDeliveryNoteForEditionDTO Data { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmIncomingDeliveryNoteResponse()
        {
            // Starts as an empty note rather than null, so the response always serializes with a
            // Data object before the handler fills it.
            Data = new IncomingDeliveryNoteForEditionDTO();
        }
    }
}
