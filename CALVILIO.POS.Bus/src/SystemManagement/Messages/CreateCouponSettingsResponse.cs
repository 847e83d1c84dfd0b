/*
 * Returns the created coupon settings as their edition DTO; the overridden Data is filled with an
 * empty DTO at construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCouponSettings
[TypeScriptMessage]
public class CreateCouponSettingsResponse : CreateResponse<CouponSettingsForEditionDTO>
{
    public CreateCouponSettingsResponse() : base()
    {
        Data = new();
    }

    public override CouponSettingsForEditionDTO Data { get; set; }
}
#endregion
