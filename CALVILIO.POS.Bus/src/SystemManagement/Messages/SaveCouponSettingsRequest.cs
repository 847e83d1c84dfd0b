/*
 * Asks to save coupon settings, carrying the edition DTO in the overridden Data, which starts
 * empty; flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCouponSettings

[TypeScriptMessage(IsBlocking = true)]
public class SaveCouponSettingsRequest : SaveRequest<CouponSettingsForEditionDTO>
{
    public SaveCouponSettingsRequest()
    {
        Data = new();
    }

    public override CouponSettingsForEditionDTO Data { get; set; }
}
#endregion
