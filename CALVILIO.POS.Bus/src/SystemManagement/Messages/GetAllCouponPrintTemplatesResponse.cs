/*
 * Returns coupon print templates as a list DTO array; All starts as the shared empty array, so it
 * is not null before being set.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

public class GetAllCouponPrintTemplatesResponse : GetAllResponse<CouponPrintTemplateInListDTO>
{
    public GetAllCouponPrintTemplatesResponse() : base()
    {
        All = Array.Empty<CouponPrintTemplateInListDTO>();
    }

    public override CouponPrintTemplateInListDTO[] All { get; set; }
}
