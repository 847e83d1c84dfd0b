/*
 * Validation response for a time frame group. The constructor sets Notification to a new
 * NotificationDTO, so it is non-null after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateTimeFrameGroupResponse : ValidateResponse<TimeFrameGroupForEditionDTO>
    {
        public ValidateTimeFrameGroupResponse() { Notification = new NotificationDTO(); }

        public override NotificationDTO Notification { get; set; }
    }
}
