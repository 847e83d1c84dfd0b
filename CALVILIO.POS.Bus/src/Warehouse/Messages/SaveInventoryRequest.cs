using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to save an existing "inventory".
/// </summary>
[DebuggerDisplay("Id = {Data.Id}")]
[TypeScriptMessage(IsBlocking = true)]
public class SaveInventoryRequest : SaveRequest<InventoryForEditionDTO> {
    /// <inheritdoc />
    public override InventoryForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public SaveInventoryRequest()
        : base() {
        // Starts as an empty inventory rather than null; the debugger display reads Data.Id, so a
        // null Data would break it.
        Data = new InventoryForEditionDTO();
    }
}
}
