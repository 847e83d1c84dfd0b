/*
 * Response message that derives from GetAllByUserResponse and overrides All with a
 * CategoryInListDTO array, set to empty by the constructor.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCategoriesByWarehouseResponse : GetAllByUserResponse<CategoryInListDTO>
{
    public GetCategoriesByWarehouseResponse()
    {
        All = [];
    }

    public override CategoryInListDTO[] All { get; set; }
}
