/*
 * Asks to save a coupon print template; the overridden Data carries its edition DTO, starting as
 * an empty instance, and the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCouponPrintTemplate

[TypeScriptMessage(IsBlocking = true)]
public class SaveCouponPrintTemplateRequest : SaveRequest<CouponPrintTemplateForEditionDTO>
{
    public SaveCouponPrintTemplateRequest()
    {
        Data = new();
    }

    public override CouponPrintTemplateForEditionDTO Data { get; set; }
}
#endregion
