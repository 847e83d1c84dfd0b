using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to create a new "incoming delivery note".
/// </summary>
[DebuggerDisplay("")]
[TypeScriptMessage]
public class CreateIncomingDeliveryNoteRequest : CreateRequest<IncomingDeliveryNoteForEditionDTO> {
    /// <summary>
    /// Constructor
    /// </summary>
    public CreateIncomingDeliveryNoteRequest()
        : base() {
    }
}
}
