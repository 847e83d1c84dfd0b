/*
 * Request message carrying a WarehouseId, which the constructor presets to 0 when the sender does
 * not set it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCategoriesByWarehouseRequest : AbstractMessage
{
    public GetCategoriesByWarehouseRequest()
    {
        WarehouseId = 0;
    }
    
    public int WarehouseId { get; set; }
}
