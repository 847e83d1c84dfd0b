/*
 * Answers a coupon settings validation through the overridden Notification, which starts as a new
 * NotificationDTO, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateCouponSettingsResponse : ValidateResponse<CouponSettingsForEditionDTO>
{
    public ValidateCouponSettingsResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
