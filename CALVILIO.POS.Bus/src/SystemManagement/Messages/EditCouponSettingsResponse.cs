/*
 * Returns edited coupon settings as their edition DTO, with the overridden Data set to an empty
 * DTO when constructed.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCouponSettings
[TypeScriptMessage]
public class EditCouponSettingsResponse : EditResponse<CouponSettingsForEditionDTO>
{
    public EditCouponSettingsResponse() : base()
    {
        Data = new();
    }

    public override CouponSettingsForEditionDTO Data { get; set; }
}
#endregion
