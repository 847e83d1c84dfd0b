/*
 * Response message holding one nullable WarehouseInListDTO; the constructor sets it to null
 * explicitly, so readers must check for null before using Warehouse.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPosWarehouseResponse : AbstractMessage
{
    public GetPosWarehouseResponse()
    {
        Warehouse = null;
    }

    public WarehouseInListDTO? Warehouse { get; set; }
}
