/*
 * Response message deriving from GetAllByUserResponse, overriding All with a WarehouseInListDTO
 * array that the constructor sets to empty instead of null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetWarehousesByUserResponse : GetAllByUserResponse<WarehouseInListDTO>
{
    public GetWarehousesByUserResponse()
    {
        All = [];
    }

    public override WarehouseInListDTO[] All { get; set; }
}
