/*
 * Get-all request typed on UserInListDTO. It is separate from GetAllUsersRequest, and its
 * attribute leaves IsBlocking unset.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllEditableUsersRequest : GetAllRequest<UserInListDTO>
    {
        public GetAllEditableUsersRequest() { }
    }
}
