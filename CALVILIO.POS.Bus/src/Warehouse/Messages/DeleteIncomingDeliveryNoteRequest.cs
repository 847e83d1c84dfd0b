using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to delete an "incoming delivery note".
/// </summary>
[DebuggerDisplay("Id = {Id}")]
[TypeScriptMessage(IsBlocking = true)]
public class DeleteIncomingDeliveryNoteRequest : DeleteRequest<IncomingDeliveryNoteInListDTO> {
    /// <inheritdoc />
    public override int Id { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public DeleteIncomingDeliveryNoteRequest()
        : base() {
        // Zero is only the value before the caller sets the ID; the request is blocking, so the
        // caller waits for the reply.
        Id = 0;
    }
}
}
