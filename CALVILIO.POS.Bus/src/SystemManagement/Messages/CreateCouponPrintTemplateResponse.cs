/*
 * Returns the created coupon print template as its edition DTO; the overridden Data starts as an
 * empty DTO, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCouponPrintTemplate
[TypeScriptMessage]
public class CreateCouponPrintTemplateResponse : CreateResponse<CouponPrintTemplateForEditionDTO>
{
    public CreateCouponPrintTemplateResponse() : base()
    {
        Data = new();
    }

    public override CouponPrintTemplateForEditionDTO Data { get; set; }
}
#endregion
