/*
 * Returns the edited coupon print template as its edition DTO; the overridden Data is an empty DTO
 * until replaced.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCouponPrintTemplate
[TypeScriptMessage]
public class EditCouponPrintTemplateResponse : EditResponse<CouponPrintTemplateForEditionDTO>
{
    public EditCouponPrintTemplateResponse() : base()
    {
        Data = new();
    }

    public override CouponPrintTemplateForEditionDTO Data { get; set; }
}
#endregion
