/*
 * Answers a company validation through the overridden Notification, which starts as a new
 * NotificationDTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateCompanyResponse : ValidateResponse<CompanyDTO>
{
    public ValidateCompanyResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
