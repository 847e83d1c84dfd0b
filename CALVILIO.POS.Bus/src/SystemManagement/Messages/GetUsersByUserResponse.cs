/*
 * Response message deriving from GetAllByUserResponse, overriding All with a UserInListDTO array
 * that the constructor sets to empty.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetUsersByUserResponse : GetAllByUserResponse<UserInListDTO>
{
    public GetUsersByUserResponse()
    {
        All = [];
    }

    public override UserInListDTO[] All { get; set; }
}
