using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Request to create a new "inventory".
/// </summary>
[DebuggerDisplay("")]
[TypeScriptMessage]
public class CreateInventoryRequest : CreateRequest<InventoryForEditionDTO> {
    /// <summary>
    /// Constructor
    /// </summary>
    public CreateInventoryRequest()
        : base() {
    }
}
}
