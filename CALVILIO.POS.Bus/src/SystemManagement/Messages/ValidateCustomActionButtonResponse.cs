/*
 * Answers a custom action button validation through the overridden Notification, created as a new
 * NotificationDTO on construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateCustomActionButtonResponse : ValidateResponse<CustomActionButtonForEditionDTO>
{
    public ValidateCustomActionButtonResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
