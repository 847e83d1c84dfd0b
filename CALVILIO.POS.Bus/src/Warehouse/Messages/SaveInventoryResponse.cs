using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages {
/// <summary>
/// Response to a request to save an existing "inventory".
/// </summary>
[DebuggerDisplay("Data = {Data}")]
[TypeScriptMessage]
public class SaveInventoryResponse : SaveResponse<InventoryForEditionDTO> {
    /// <summary>
    /// The updated 'inventory'.
    /// </summary>
    public new InventoryForEditionDTO Data { get; set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public SaveInventoryResponse()
        : base() {
        // This Data is declared with new, so it hides the base Data; code that reads the response
        // through the base type does not see this value.
        Data = new InventoryForEditionDTO();
    }
}
}
