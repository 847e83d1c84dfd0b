/*
 * Response to validating an internal customer, with the outcome in Notification.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateInternalCustomerResponse : ValidateResponse<InternalCustomerForEditionDTO>
    {
        public ValidateInternalCustomerResponse()
        {
            // A new response holds an empty NotificationDTO rather than null.
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
