/*
 * Returns coupon settings as a list DTO array; All starts as the shared empty array, so callers
 * can iterate a fresh response without a null check.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCouponSettings
[TypeScriptMessage]
public class GetAllCouponSettingsResponse : GetAllResponse<CouponSettingsInListDTO>
{
    public GetAllCouponSettingsResponse() : base()
    {
        All = Array.Empty<CouponSettingsInListDTO>();
    }

    public override CouponSettingsInListDTO[] All { get; set; }
}
#endregion
