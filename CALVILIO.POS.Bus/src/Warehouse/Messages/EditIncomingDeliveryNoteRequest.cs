using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to edit an existing "incoming delivery note".
/// </summary>
[DebuggerDisplay("Id = {Id}")]
[TypeScriptMessage]
public class EditIncomingDeliveryNoteRequest : EditRequest<IncomingDeliveryNoteForEditionDTO> {
    /// <inheritdoc />
    public override int Id { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public EditIncomingDeliveryNoteRequest()
        : base() {
        // Zero is only the value before the caller sets the ID of the note to edit.
        Id = 0;
    }
}
}
