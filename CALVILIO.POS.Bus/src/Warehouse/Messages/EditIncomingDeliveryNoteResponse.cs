using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to a request to edit an existing "incoming delivery note".
/// </summary>
[DebuggerDisplay("Data = {Data}")]
[TypeScriptMessage]
public class EditIncomingDeliveryNoteResponse : EditResponse<IncomingDeliveryNoteForEditionDTO> {
    /// <inheritdoc />
    public override IncomingDeliveryNoteForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public EditIncomingDeliveryNoteResponse()
        : base() {
        // Starts as an empty note rather than null, so the response always serializes with a Data
        // object before the handler fills it.
        Data = new IncomingDeliveryNoteForEditionDTO();
    }
}
}
