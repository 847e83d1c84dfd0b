/*
 * Asks for coupon settings to be validated, carrying the edition DTO in the overridden Data, which
 * starts empty; flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region ValidateCouponSettings

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCouponSettingsRequest : ValidateRequest<CouponSettingsForEditionDTO>
{
    public ValidateCouponSettingsRequest()
    {
        Data = new();
    }

    public override CouponSettingsForEditionDTO Data { get; set; }
}




#endregion
