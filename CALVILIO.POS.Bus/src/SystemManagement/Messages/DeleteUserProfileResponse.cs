/*
 * Delete response typed on UserProfileInListDTO; it declares nothing beyond what the
 * DeleteResponse base provides.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DeleteUserProfileResponse : DeleteResponse<UserProfileInListDTO>
    {
        public DeleteUserProfileResponse() { }
    }
}
