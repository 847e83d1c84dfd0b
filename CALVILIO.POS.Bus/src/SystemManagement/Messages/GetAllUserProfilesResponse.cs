/*
 * Get-all response listing user profiles. The constructor sets All to an empty
 * UserProfileInListDTO array, so an unfilled response enumerates as empty rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllUserProfilesResponse : GetAllResponse<UserProfileInListDTO>
    {
        public GetAllUserProfilesResponse() { All = new UserProfileInListDTO[] { }; }

        public override UserProfileInListDTO[] All { get; set; }
    }
}
