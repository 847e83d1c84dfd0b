using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to duplicate an "incoming delivery note".
/// </summary>
[DebuggerDisplay("Id = {Id}")]
[TypeScriptMessage]
public class DuplicateIncomingDeliveryNoteRequest : DuplicateRequest<IncomingDeliveryNoteForEditionDTO> {
    /// <inheritdoc />
    public override int Id { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public DuplicateIncomingDeliveryNoteRequest()
        : base() {
        // Zero is only the value before the caller sets the ID of the note to duplicate.
        Id = 0;
    }
}
}
