using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to save an existing "incoming delivery note".
/// </summary>
[DebuggerDisplay("Id = {Data.Id}")]
[TypeScriptMessage(IsBlocking = true)]
public class SaveIncomingDeliveryNoteRequest : SaveRequest<IncomingDeliveryNoteForEditionDTO> {
    /// <inheritdoc />
    public override IncomingDeliveryNoteForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public SaveIncomingDeliveryNoteRequest()
        : base() {
        // Starts as an empty note rather than null; the debugger display reads Data.Id, so a null
        // Data would break it.
        Data = new IncomingDeliveryNoteForEditionDTO();
    }
}
}
