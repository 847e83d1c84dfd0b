using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to get all the inventory.
/// </summary>
[DebuggerDisplay("IncludeOnlyDraft = {IncludeOnlyDraft}")]
[TypeScriptMessage(IsBlocking = true)]
public class GetAllInventoriesRequest : GetAllRequest<InventoryInListDTO> {
    /// <summary>
    /// If true, indicates that only inventories draft should be included.
    /// </summary>
    public bool IncludeOnlyDraft { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public GetAllInventoriesRequest()
        : base() {
        // Off by default, so every inventory is returned, not only drafts.
        IncludeOnlyDraft = false;
    }
}
}
