/*
 * Answers a coupon print template validation through the overridden Notification, set to a new
 * NotificationDTO on construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateCouponPrintTemplateResponse : ValidateResponse<CouponPrintTemplateForEditionDTO>
{
    public ValidateCouponPrintTemplateResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
