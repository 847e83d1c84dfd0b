using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to get all the inventories.
/// </summary>
[DebuggerDisplay("All.Length = {All.Length}")]
[TypeScriptMessage]
public class GetAllInventoriesResponse : GetAllResponse<InventoryInListDTO> {
    /// <inheritdoc />
    public override InventoryInListDTO[] All { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public GetAllInventoriesResponse()
        : base() {
        // An empty array means no inventories were found, and it keeps All.Length readable for the
        // debugger display.
        All = [];
    }
}
}
