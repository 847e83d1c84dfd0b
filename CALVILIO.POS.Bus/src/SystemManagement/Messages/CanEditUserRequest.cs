/*
 * Carries the integer Id of the user whose editability is being asked about; Id starts at zero
 * until the caller sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CanEditUserRequest: AbstractMessage
    {
        public CanEditUserRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}
