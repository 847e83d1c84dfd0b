/*
 * Returns copied coupon settings as their edition DTO; the overridden Data is given an empty DTO
 * when the response is built.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCouponSettings
[TypeScriptMessage]
public class DuplicateCouponSettingsResponse : DuplicateResponse<CouponSettingsForEditionDTO>
{
    public DuplicateCouponSettingsResponse() : base()
    {
        Data = new();
    }

    public override CouponSettingsForEditionDTO Data { get; set; }
}
#endregion
