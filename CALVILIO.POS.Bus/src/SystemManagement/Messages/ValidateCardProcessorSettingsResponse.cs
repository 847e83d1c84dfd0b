/*
 * Card processor settings validation response; Notification overrides the abstract
 * ValidateResponse member and starts as a new NotificationDTO, so Notification starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateCardProcessorSettingsResponse : ValidateResponse<SettingsFileForEditionDTO>
{
    public ValidateCardProcessorSettingsResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
