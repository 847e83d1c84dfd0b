/*
 * Returns the copy of a coupon print template as its edition DTO; the overridden Data starts as an
 * empty DTO, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCouponPrintTemplate
[TypeScriptMessage]
public class DuplicateCouponPrintTemplateResponse : DuplicateResponse<CouponPrintTemplateForEditionDTO>
{
    public DuplicateCouponPrintTemplateResponse() : base()
    {
        Data = new();
    }

    public override CouponPrintTemplateForEditionDTO Data { get; set; }
}
#endregion
