/*
 * Response to validating a family, where Notification carries the result and starts as a new
 * NotificationDTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateFamilyResponse : ValidateResponse<FamilyForEditionDTO>
{
    public ValidateFamilyResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
