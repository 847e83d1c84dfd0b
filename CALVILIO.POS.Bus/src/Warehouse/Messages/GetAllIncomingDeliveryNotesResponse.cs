using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to get all the "incoming delivery notes".
/// </summary>
[DebuggerDisplay("All.Length = {All.Length}")]
[TypeScriptMessage]
public class GetAllIncomingDeliveryNotesResponse : GetAllResponse<IncomingDeliveryNoteInListDTO> {
    /// <inheritdoc />
    public override IncomingDeliveryNoteInListDTO[] All { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public GetAllIncomingDeliveryNotesResponse()
        : base() {
        // An empty array means no notes were found, and it keeps All.Length readable for the
        // debugger display.
        All = [];
    }
}
}
