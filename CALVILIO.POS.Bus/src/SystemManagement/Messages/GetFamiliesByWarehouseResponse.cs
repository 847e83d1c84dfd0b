/*
 * Response message that derives from GetAllByUserResponse and overrides All with a FamilyInListDTO
 * array, set to empty by the constructor.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetFamiliesByWarehouseResponse : GetAllByUserResponse<FamilyInListDTO>
{
    public GetFamiliesByWarehouseResponse()
    {
        All = [];
    }

    public override FamilyInListDTO[] All { get; set; }
}
