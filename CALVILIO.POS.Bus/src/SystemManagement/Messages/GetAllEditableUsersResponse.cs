/*
 * Get-all response listing users. All starts as an empty array, so an unfilled response yields
 * zero entries rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllEditableUsersResponse : GetAllResponse<UserInListDTO>
    {
        public GetAllEditableUsersResponse() { All = new UserInListDTO[] { }; }

        public override UserInListDTO[] All { get; set; }
    }
}
