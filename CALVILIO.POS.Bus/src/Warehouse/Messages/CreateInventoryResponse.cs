using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to a request to create a new "inventory".
/// </summary>
[DebuggerDisplay("Data = {Data}")]
[TypeScriptMessage]
public class CreateInventoryResponse : CreateResponse<InventoryForEditionDTO> {
    /// <summary>
    /// The newly created 'inventory'.
    /// </summary>
    public override InventoryForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public CreateInventoryResponse()
        : base() {
        // Starts as an empty inventory rather than null, so the response always serializes with a
        // Data object before the handler fills it.
        Data = new InventoryForEditionDTO();
    }
}
}
