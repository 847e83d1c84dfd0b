using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to a request to save an existing "incoming delivery note".
/// </summary>
[DebuggerDisplay("Data = {Data}")]
[TypeScriptMessage]
public class SaveIncomingDeliveryNoteResponse : SaveResponse<IncomingDeliveryNoteForEditionDTO> {
    /// <summary>
    /// The updated 'incoming delivery note'.
    /// </summary>
    public new IncomingDeliveryNoteForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public SaveIncomingDeliveryNoteResponse()
        : base() {
    }
}
}
