/*
 * Response message deriving from GetAllByUserResponse, overriding All with a WorkplaceInListDTO
 * array that the constructor sets to empty instead of null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetWorkplacesByUserResponse : GetAllByUserResponse<WorkplaceInListDTO>
{
    public GetWorkplacesByUserResponse()
    {
        All = [];
    }

    public override WorkplaceInListDTO[] All { get; set; }
}
