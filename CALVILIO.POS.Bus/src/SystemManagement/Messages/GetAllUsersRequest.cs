/*
 * Get-all request for user list entries. Its attribute sets IsBlocking to true, and it adds no
 * fields.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllUsersRequest : GetAllRequest<UserInListDTO>
    {
        public GetAllUsersRequest() { }
    }
}
