/*
 * Save response typed on UserForEditionDTO; it adds nothing to the SaveResponse base.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class SaveUserResponse : SaveResponse<UserForEditionDTO>
    {
        public SaveUserResponse() { }
    }
}
