/*
 * Get-all response listing users. All starts as an empty UserInListDTO array rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllUsersResponse : GetAllResponse<UserInListDTO>
    {
        public GetAllUsersResponse() { All = new UserInListDTO[] { }; }

        public override UserInListDTO[] All { get; set; }
    }
}
