/*
 * Validation response for email account edit data, built on ValidateResponse with
 * EmailAccountForEditionDTO as its type argument.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

[TypeScriptMessage]
public class ValidateEmailAccountResponse : ValidateResponse<EmailAccountForEditionDTO>
{
    public ValidateEmailAccountResponse()
    {
        // Creates a new NotificationDTO so a new response never has a null Notification.
        Notification = new NotificationDTO();
    }
    
    public override NotificationDTO Notification { get; set; }
}
