using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to a request to delete an "incoming delivery note".
/// </summary>
[DebuggerDisplay("")]
[TypeScriptMessage]
public class DeleteIncomingDeliveryNoteResponse : DeleteResponse<IncomingDeliveryNoteInListDTO> {
    /// <summary>
    /// Constructor
    /// </summary>
    public DeleteIncomingDeliveryNoteResponse()
        : base() {
    }
}
}
