/*
 * Response message deriving from GetAllByUserResponse, overriding All with a CategoryInListDTO
 * array that the constructor sets to empty rather than null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCategoriesByUserResponse : GetAllByUserResponse<CategoryInListDTO>
{
    public GetCategoriesByUserResponse()
    {
        All = [];
    }

    public override CategoryInListDTO[] All { get; set; }
}
