/*
 * Asks for a coupon print template to be validated; the overridden Data carries its edition DTO,
 * starting empty, and the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region ValidateCouponPrintTemplate

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCouponPrintTemplateRequest : ValidateRequest<CouponPrintTemplateForEditionDTO>
{
    public ValidateCouponPrintTemplateRequest()
    {
        Data = new();
    }

    public override CouponPrintTemplateForEditionDTO Data { get; set; }
}




#endregion
