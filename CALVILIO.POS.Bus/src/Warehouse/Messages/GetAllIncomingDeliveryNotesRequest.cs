using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to get all the "incoming delivery notes".
/// </summary>
[DebuggerDisplay("IncludeOnlyDrafts = {IncludeOnlyDrafts}, MaxNotes = {MaxNotes}")]
[TypeScriptMessage(IsBlocking = true)]
public class GetAllIncomingDeliveryNotesRequest : GetAllRequest<IncomingDeliveryNoteInListDTO> {
    /// <summary>
    /// Whether only draft incoming delivery note should be returned or all
    /// </summary>
    public bool IncludeOnlyDrafts { get; set; }

    /// <summary>
    /// Maximum count of returned notes. If null there is no limit.
    /// </summary>
    public int? MaxNotes { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public GetAllIncomingDeliveryNotesRequest()
        : base() {
        // Off by default, so every incoming delivery note is returned, not only drafts.
        IncludeOnlyDrafts = false;
        // Null means no limit on how many notes are returned; set MaxNotes to cap the count.
        MaxNotes = null;
    }
}
}
